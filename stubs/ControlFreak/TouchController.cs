// Stand-in for Control Freak's TouchController (no Unity here): the axes are those of its first stick.
using UnityEngine;

public class TouchController : MonoBehaviour
{
    public TouchStick[] sticks = new TouchStick[] { new TouchStick() };

    public float GetAxis(string axisName)
    {
        if (sticks == null || sticks.Length == 0 || sticks[0] == null)
            return 0f;

        if (axisName == "Horizontal")
            return sticks[0].axis.x;
        if (axisName == "Vertical")
            return sticks[0].axis.y;
        return 0f;
    }
}
