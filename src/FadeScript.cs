using UnityEngine;

/// <summary>
/// Fades the renderer colour's alpha: FadeOut to 0 and FadeIn to 1 over fadeTime seconds,
/// FadeInstant at once.
/// </summary>
public class FadeScript : MonoBehaviour
{
    public float fadeTime = 0.5f;

    private float _targetAlpha = 1f;

    public void FadeOut()
    {
        _targetAlpha = 0f;
    }

    public void FadeIn()
    {
        _targetAlpha = 1f;
    }

    public void FadeInstant(bool fadeOut)
    {
        _targetAlpha = fadeOut ? 0f : 1f;
        SetAlpha(_targetAlpha);
    }

    void Update()
    {
        SetAlpha(Mathf.MoveTowards(renderer.material.color.a, _targetAlpha, Time.deltaTime / fadeTime));
    }

    void SetAlpha(float alpha)
    {
        Color color = renderer.material.color;
        color.a = alpha;
        renderer.material.color = color;
    }
}
