// Stand-in for the third-party screen fade script (CameraFade) - not the real script, and not part of the Unity engine.
// It draws nothing: the current overlay colour is kept in CameraFade.CurrentColor for the host to print.
using System;
using UnityEngine;

public class CameraFade : MonoBehaviour
{
    static CameraFade instance;

    /// <summary>The overlay colour now on screen (alpha 0 = no overlay).</summary>
    public static Color CurrentColor = new Color(0f, 0f, 0f, 0f);

    private Color target;
    private bool fadeIn;
    private float duration;
    private float delay;
    private float elapsed;
    private bool fading;
    private Action onFinish;

    static CameraFade Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("__CameraFade");
                instance = go.AddComponent<CameraFade>();
            }
            return instance;
        }
    }

    /// <summary>Fades the overlay's alpha 1 to 0 (fade in) or 0 to 1 (fade out) over fadeDuration seconds.</summary>
    public static void StartAlphaFade(Color newScreenOverlayColor, bool isFadeIn, float fadeDuration)
    {
        StartAlphaFade(newScreenOverlayColor, isFadeIn, fadeDuration, 0f, null);
    }

    /// <summary>As above, after fadeDelay seconds; OnFadeFinish is called once when the fade is done.</summary>
    public static void StartAlphaFade(Color newScreenOverlayColor, bool isFadeIn, float fadeDuration, float fadeDelay, Action OnFadeFinish)
    {
        CameraFade f = Instance;
        f.target = newScreenOverlayColor;
        f.fadeIn = isFadeIn;
        f.duration = fadeDuration;
        f.delay = fadeDelay;
        f.onFinish = OnFadeFinish;
        f.elapsed = 0f;
        f.fading = true;
        CurrentColor = new Color(newScreenOverlayColor.r, newScreenOverlayColor.g, newScreenOverlayColor.b, isFadeIn ? 1f : 0f);
    }

    void Update()
    {
        if (!fading) return;
        if (delay > 0f) { delay -= Time.deltaTime; return; }
        elapsed += Time.deltaTime;
        float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
        CurrentColor = new Color(target.r, target.g, target.b, fadeIn ? 1f - t : t);
        if (t >= 1f)
        {
            fading = false;
            Action done = onFinish;
            onFinish = null;
            if (done != null) done();
        }
    }
}
