// Stand-in for NGUI's TweenRotation (no Unity here): tweens the local Euler angles between from and to.
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float t)
    {
        transform.localEulerAngles = Vector3.Lerp(from, to, t);
    }
}
