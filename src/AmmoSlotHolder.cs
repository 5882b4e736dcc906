/*
 * Builds a ring of ammo-slot segments under this object, one per slot of capacity, and marks spent
 * slots to fade. AddAmmoSlots destroys any earlier ring and spaces the new segments evenly around
 * 360 degrees. It then calls DepleteAmmoSlot so the ring matches the current ammo.
 */
using System.Collections.Generic;
using UnityEngine;

public class AmmoSlotHolder : MonoBehaviour
{
    public List<AmmoSlotObject> AmmoSlots;

    public void AddAmmoSlots(GameObject AmmoSlotPrefab, int MaxSlots, int CurrentAmmo)
    {
        if(AmmoSlots.Count > 0)
        {
            for (int i = 0; i < AmmoSlots.Count; i++)
            {
                Destroy(AmmoSlots[i].gameObject);
            }

            AmmoSlots.Clear();
        }

        float tSlots = MaxSlots;
        // Each segment fills 95% of its share of the circle, which leaves a gap between segments;
        // for 6 slots this is 0.95/6, about 0.158, with rotations 360, 300, 240, 180, 120 and 60.
        // With MaxSlots 0 the loop below makes no slots.
        float imageFill = (1/tSlots) - (0.05f * (1 / tSlots));

        for(int i = 0; i < MaxSlots; i++)
        {
            float r_ZValue = 360 - ((360 / tSlots) * i);
            GameObject go =  Instantiate(AmmoSlotPrefab, transform);
            go.transform.localScale = Vector3.one;
            AmmoSlots.Add(go.GetComponent<AmmoSlotObject>());

            go.GetComponent<AmmoSlotObject>().SetUpAmmoSlot(imageFill, r_ZValue);
        }

        DepleteAmmoSlot(MaxSlots, CurrentAmmo);
    }

    public void DepleteAmmoSlot(int MaxSlots, int CurrentAmmo)
    {
        if(CurrentAmmo < MaxSlots)
        {
            int spentSlots = MaxSlots - CurrentAmmo;

            // Slots fade from index 0 upward: max 6 and current 4 fade slots 0 and 1. StartFade is
            // only switched on here, never off, so restoring slots needs a rebuild through
            // AddAmmoSlots.
            for(int a = 0; a < spentSlots; a++)
            {
                AmmoSlots[a].StartFade = true;
            }
        }
    }
}
