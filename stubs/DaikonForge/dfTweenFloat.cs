// Stand-in for Daikon Forge GUI's dfTweenFloat (no Unity here): Play() runs the tween from StartValue to EndValue over
// Length seconds on the Target control's Opacity (the float the scripts' panels fade).
using UnityEngine;

public class dfTweenFloat : MonoBehaviour
{
    public dfControl Target;
    public float StartValue;
    public float EndValue = 1f;
    public float Length = 0.5f;
    private float elapsed;

    public bool IsPlaying { get; private set; }

    public void Play()
    {
        IsPlaying = true;
        elapsed = 0f;
    }

    void Update()
    {
        if (!IsPlaying || Target == null) return;
        elapsed += Time.deltaTime;
        float t = Length > 0f ? Mathf.Clamp01(elapsed / Length) : 1f;
        Target.Opacity = Mathf.Lerp(StartValue, EndValue, t);
        if (t >= 1f) IsPlaying = false;
    }
}
