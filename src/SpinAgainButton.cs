/*
 * On click, calls ResetOneShot on the assigned wheel and hides this button; it does nothing
 * without a wheel.
 */
using UnityEngine;


public class SpinAgainButton : MonoBehaviour
{

    public dffcWheel wheelControl;

    public void OnClick()
    {
        if (wheelControl != null)
        {
            wheelControl.ResetOneShot();
           
            GetComponent<dfControl>().Hide();
        }

    }

}
