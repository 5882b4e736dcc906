using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The loading screen. It does not load anything itself: the caller (MainMenuController) starts the
/// scene load and, once real progress is available, stops LoadingBar and drives the bar and text
/// itself. LoadingBar fills the bar over loadingTime seconds meanwhile; LogoGlow pulses the logo
/// while the screen is shown; the hints start rotating when the screen is shown.
/// </summary>
public class loading : MonoBehaviour
{
    public Text loadingPercent;
    public Image loadingbar;
    public Image logo;
    public hintLoading hints;
    public float loadingTime = 5f;
    [Range(0, 1)]
    public float logoMinAlpha = 0.3f;

    private void OnEnable()
    {
        if (hints)
        {
            hints.StartCoroutine("ShowHints");
        }
    }

    public IEnumerator LoadingBar()
    {
        float elapsed = 0f;
        float val = 0f;
        while (val < 1f)
        {
            elapsed += Time.deltaTime;
            val = loadingTime > 0 ? Mathf.Clamp01(elapsed / loadingTime) : 1f;
            loadingbar.fillAmount = val;
            loadingPercent.text = "Loading " + (val * 100f).ToString("0") + "%";
            yield return null;
        }
    }

    /// <summary>
    /// Fades the logo down to logoMinAlpha and back up, each way taking duration seconds, until the
    /// screen is hidden.
    /// </summary>
    public IEnumerator LogoGlow(float duration)
    {
        if (!logo)
        {
            yield break;
        }

        float t = 0f;
        while (true)
        {
            t += Time.deltaTime;
            Color c = logo.color;
            c.a = Mathf.Lerp(1f, logoMinAlpha, Mathf.PingPong(t / duration, 1f));
            logo.color = c;
            yield return null;
        }
    }
}
