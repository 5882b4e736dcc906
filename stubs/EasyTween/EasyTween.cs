// Stand-in for the UI Tween asset's EasyTween (no Unity here): no animation; opening shows the animated object at once, closing hides it when the animation time has passed.
using System.Collections;
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    // The animated object; this component's own object when not set.
    public RectTransform rectTransform;

    private float animationDuration = 1f;
    private bool unscaledTime;
    private bool closing;
    private int closeRequest;

    // Toggles: a shown object closes, a hidden (or closing) one opens.
    public void OpenCloseObjectAnimation()
    {
        if (IsOpen())
            Close();
        else
            SetShown(true);
    }

    // Sets the open/closed state at once, without animating.
    public void ChangeSetState(bool opened)
    {
        SetShown(opened);
    }

    private bool IsOpen()
    {
        return Target().activeSelf && !closing;
    }

    public void SetAnimatioDuration(float duration)
    {
        animationDuration = duration;
    }

    public float GetAnimationDuration()
    {
        return animationDuration;
    }

    public void SetUnscaledTimeAnimation(bool unscaled)
    {
        unscaledTime = unscaled;
    }

    private void Close()
    {
        // A coroutine needs an active object; otherwise the object is hidden at once.
        if (!isActiveAndEnabled || animationDuration <= 0f)
        {
            SetShown(false);
            return;
        }

        closing = true;
        closeRequest++;
        StartCoroutine(HideAfterAnimation(closeRequest));
    }

    private IEnumerator HideAfterAnimation(int request)
    {
        if (unscaledTime)
            yield return new WaitForSecondsRealtime(animationDuration);
        else
            yield return new WaitForSeconds(animationDuration);

        // Opened (or set) again meanwhile: this close no longer applies.
        if (request == closeRequest && closing)
            SetShown(false);
    }

    // Unity ends an object's coroutines when it is deactivated: a pending close ends with them.
    void OnDisable()
    {
        closing = false;
        closeRequest++;
    }

    private void SetShown(bool shown)
    {
        closing = false;
        closeRequest++;
        Target().SetActive(shown);
    }

    private GameObject Target()
    {
        return rectTransform ? rectTransform.gameObject : gameObject;
    }
}
