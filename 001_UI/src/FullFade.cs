/*
 * Toggles a renderer for a full-screen fade, using coroutines only as timers: FadeIn enables it at
 * once, while FadeOut disables it after about 1/speed seconds of unscaled time.
 */
using UnityEngine;
using System.Collections;

public class FullFade : MonoBehaviour {

    public Renderer _renderer;

    public float speed = 1f;

    public void FadeIn(bool fast = false)
    {
        StopAllCoroutines();
        if (fast)
        {
            _renderer.enabled = true;
        }
        else
        {
            StartCoroutine(FadeInCoroutine());
        }
    }

    public void FadeOut(bool fast = false)
    {
        StopAllCoroutines();
        if (fast)
        {
            _renderer.enabled = false;
        }
        else
        {
            StartCoroutine(FadeOutCoroutine());
        }
    }

    private IEnumerator FadeInCoroutine()
    {
        _renderer.enabled = true;

        // t only counts down to time the wait; at speed 2 it ends after about half a second, and
        // at speed 0 it never ends.
        float t = 1;

        while (t > 0f)
        {
            yield return null;
            t -= Time.unscaledDeltaTime * speed;
        }
    }

    private IEnumerator FadeOutCoroutine()
    {
        float t = 0;

        while (t < 1)
        {
            yield return null;
            t += Time.unscaledDeltaTime * speed;
        }

        _renderer.enabled = false;
    }
}
