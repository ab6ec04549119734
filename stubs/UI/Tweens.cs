// Stand-ins for the UI toolkit's tweens: UITweener and TweenPosition/Scale/Rotation/Alpha/Color/Width/Height.
using System;
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float factor;
    float waited;
    bool begun;
    bool played;    // a tween found in no scene file stays still until a script plays it
    Direction direction = Direction.Forward;

    // Plays forward from the current point.
    public void Play()
    {
        Play(true);
    }

    public void Play(bool forward)
    {
        direction = forward ? Direction.Forward : Direction.Reverse;
        played = true;
        enabled = true;
    }

    // Back to the start of the current direction (the delay counts again) and writes that value.
    public void ResetToBeginning()
    {
        begun = false;
        factor = direction == Direction.Reverse ? 1f : 0f;
        Sample(factor);
    }

    public void RemoveOnFinished(EventDelegate del)
    {
        onFinished.RemoveAll(d => d.Matches(del));
    }

    void Update()
    {
        if (!played) return;
        // Always unscaled time, so tweens keep running while Time.timeScale is 0. NGUI's UITweener
        // uses scaled time when its ignoreTimeScale is off, a field this stub lacks.
        float dt = Time.unscaledDeltaTime;
        if (!begun)
        {
            begun = true;
            waited = 0f;
        }
        if (waited < delay)
        {
            waited += dt;
            return;
        }
        factor += duration > 0f ? (int)direction * dt / duration : (int)direction;
        if (style == Style.Loop)
        {
            if (factor > 1f || factor < 0f) factor -= MathF.Floor(factor);
        }
        else if (style == Style.PingPong)
        {
            if (factor > 1f || factor < 0f)
            {
                factor = factor > 1f ? 2f - factor : -factor;
                direction = (Direction)(-(int)direction);
            }
        }
        else if (factor >= 1f || factor <= 0f)
        {
            factor = factor >= 1f ? 1f : 0f;
            Sample(factor);
            enabled = false;
            EventDelegate.Execute(onFinished);
            return;
        }
        Sample(factor);
    }

    /// <summary>
    /// Sample gets the raw factor, so every tween here is linear. NGUI first passes the factor
    /// through the tween's method and animationCurve, which this stub does not have.
    /// </summary>
    protected abstract void Sample(float t);

    protected UIWidget widget
    {
        get { return GetComponent<UIWidget>(); }
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float t)
    {
        transform.localPosition = Vector3.Lerp(from, to, t);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = new Vector3(1f, 1f, 1f);
    public Vector3 to = new Vector3(1f, 1f, 1f);

    protected override void Sample(float t)
    {
        transform.localScale = Vector3.Lerp(from, to, t);
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float t)
    {
        transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, t));
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(float t)
    {
        widget.alpha = Mathf.Lerp(from, to, t);
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void Sample(float t)
    {
        widget.color = Color.Lerp(from, to, t);
    }
}

public class TweenWidth : UITweener
{
    public int from = 100;
    public int to = 100;

    protected override void Sample(float t)
    {
        widget.width = Mathf.RoundToInt(Mathf.Lerp(from, to, t));
    }
}

public class TweenHeight : UITweener
{
    public int from = 100;
    public int to = 100;

    protected override void Sample(float t)
    {
        widget.height = Mathf.RoundToInt(Mathf.Lerp(from, to, t));
    }
}
