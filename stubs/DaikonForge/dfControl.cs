// Stand-in for Daikon Forge GUI's dfControl (no Unity here): the opacity is stored; Hide() hides the control's object.
using UnityEngine;

public class dfControl : MonoBehaviour
{
    public float Opacity { get; set; } = 1f;

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
