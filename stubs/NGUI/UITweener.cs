// Stand-in for NGUI's UITweener (no Unity here): the play logic shared by the Tween* components. While enabled it moves from `from` to `to` (or back) over `duration`, then disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public bool ignoreTimeScale = true;

    private float factor;
    private float direction = 1f;

    public void Play()
    {
        PlayForward();
    }

    public void PlayForward()
    {
        direction = 1f;
        enabled = true;
    }

    public void PlayReverse()
    {
        direction = -1f;
        enabled = true;
    }

    protected void Update()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (duration > 0f)
            factor = Mathf.Clamp01(factor + direction * dt / duration);
        else
            factor = direction > 0f ? 1f : 0f;

        OnUpdate(factor);

        if ((direction > 0f && factor >= 1f) || (direction < 0f && factor <= 0f))
            enabled = false;
    }

    // Applies the value at t (0 = from, 1 = to).
    protected abstract void OnUpdate(float t);
}
