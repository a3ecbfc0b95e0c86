// Replacement for the paid UI package's tweens (TweenPosition, TweenRotation), written from the game's calls alone:
// while enabled, each Update moves from `from` toward `to` (or back) over `duration` and stops where it was headed.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    float factor;
    float direction = 1f;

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

    public void ResetToBeginning()
    {
        factor = 0f;
        Sample(factor);
    }

    void Update()
    {
        factor = Mathf.Clamp01(factor + direction * Time.deltaTime / duration);
        Sample(factor);
    }

    protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float factor)
    {
        transform.localEulerAngles = Vector3.Lerp(from, to, factor);
    }
}
