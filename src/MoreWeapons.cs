/*
 * Shows one weapon group at a time in a shop and returns the shop camera from a selected item.
 * Start and each click on this object's collider advance to the next group. BackToWeapons reverses
 * the item the camera targets, hides its buy button, zooms the camera out and allows item clicks
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoreWeapons : MonoBehaviour
{
    public GameObject[] weaponsGroup;
    public List<GameObject> totalWeapons;
    public GameObject shopCamera;
    private int tempWeapon;
    public GameObject currentTarget;

    /// <summary>
    /// This is the index to show on the next OnClickChange. It starts at 0.
    /// </summary>
    private int nextGroup;

    void Start()
    {
        totalWeapons = new List<GameObject>();
        OnClickChange();
    }

    /// <summary>
    /// Shows the group at nextGroup, hides the rest, then advances nextGroup with wrap. With three groups: 0,
    /// 1, 2, 0. Start shows group 0.
    /// </summary>
    public void OnClickChange()
    {
        for (int i = 0; i < weaponsGroup.Length; i++)
        {
            if (i != nextGroup)
            {
                weaponsGroup[i].SetActive(false);
            }
            else
            {
                weaponsGroup[i].SetActive(true);
            }
        }

        nextGroup++;

        if (nextGroup == weaponsGroup.Length)
            nextGroup = 0;
    }

    /// <summary>
    /// Unity calls this when a mouse press that began on this collider is released over it.
    /// </summary>
    private void OnMouseUp()
    {
        OnClickChange();
    }

    public void BackToWeapons()
    {
        // Any exception, such as one from a Target without a vHealthItem, is caught and only its
        // message printed. The rest of the steps in the block are then skipped.
        try
        {
            shopCamera.GetComponent<CameraMoveShop>().Target.GetComponent<vHealthItem>().moveReverse();
            shopCamera.GetComponent<CameraMoveShop>().Target.GetComponent<vHealthItem>().buyButton.SetActive(false);
            shopCamera.GetComponent<CameraMoveShop>().zoomOutCam();
            vHealthItem.isAllowedToClick = true;
        }
        catch(System.Exception e)
        {
            print(e.Message);
        }
    }

    IEnumerator waitForGunToReverse()
    {
        yield return new WaitForSeconds(1);
        shopCamera.GetComponent<CameraMoveShop>().Target.GetComponent<vHealthItem>().moveReverse();
    }
}
