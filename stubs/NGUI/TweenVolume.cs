// Stand-in for NGUI's TweenVolume (no Unity here): tweens this object's AudioSource volume between from and to.
using UnityEngine;

public class TweenVolume : UITweener
{
    public float from;
    public float to = 1f;

    private AudioSource source;

    protected override void OnUpdate(float t)
    {
        if (!source)
            source = GetComponent<AudioSource>();
        if (source)
            source.volume = Mathf.Lerp(from, to, t);
    }
}
