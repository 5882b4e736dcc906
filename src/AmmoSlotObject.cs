/*
 * One ring segment: SetUpAmmoSlot sizes its radial fill and turns it to its angle, and once
 * StartFade is set, Update lowers the canvas group alpha from 1 toward 0.3 at FadeSpeed per
 * second.
 */
using UnityEngine;
using UnityEngine.UI;

public class AmmoSlotObject : MonoBehaviour
{
    public Transform SlotTransform;
    public Image SlotImage;
    public CanvasGroup CG;

    private float tParam;
    public float FadeSpeed;
    public bool StartFade;

    public void SetUpAmmoSlot(float ImageFillAmount, float Z_RotationValue)
    {
        SlotImage.fillAmount = ImageFillAmount;
        Vector3 imageRot = SlotTransform.localEulerAngles;
        imageRot.z = Z_RotationValue;
        SlotTransform.localEulerAngles = imageRot;
    }

    private void Update()
    {
        if(StartFade)
        {
            // Lerp clamps tParam at 1, so alpha settles at 0.3 after 1/FadeSpeed seconds.
            tParam += Time.deltaTime * FadeSpeed;
            CG.alpha = Mathf.Lerp(1, 0.3f, tParam);

            if(CG.alpha <= 0)
            {
                StartFade = false;
            }
        }
    }
}
