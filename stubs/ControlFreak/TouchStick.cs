// Stand-in for Control Freak's TouchStick (no Unity here): holds the stick's position, set by whoever moves the stick (the start's `stick X Y`).
using UnityEngine;

[System.Serializable]
public class TouchStick
{
    public bool overrideColors;

    // x = Horizontal, y = Vertical, each -1..1.
    internal Vector2 axis;

    public void SetAxes(float x, float y)
    {
        axis = new Vector2(Mathf.Clamp(x, -1f, 1f), Mathf.Clamp(y, -1f, 1f));
    }
}
