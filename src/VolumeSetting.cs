/*
 * Shows 100 minus the knob rotation as a percentage on the attached label, which is looked up on
 * the first set.
 */
using UnityEngine;

public class VolumeSetting : MonoBehaviour
{
    private dfLabel label;
    private float knobRotation;

    public float KnobRotation
    {
        get { return this.knobRotation; }
        set
        {
            knobRotation = value;
            if (this.label == null)
            {
                this.label = this.GetComponent<dfLabel>();
            }

            if (this.label != null)
            {
                // Example: rotation 25 shows "75.00%".
                this.label.Text = string.Format("{0:0.00}%", 100 - knobRotation);
            }
        }
    }

}
