// Stand-in for Daikon Forge GUI's dfTweenFloat (no Unity here): no animation; Play() records that the tween is playing.
using UnityEngine;

public class dfTweenFloat : MonoBehaviour
{
    public bool IsPlaying { get; private set; }

    public void Play()
    {
        IsPlaying = true;
    }
}
