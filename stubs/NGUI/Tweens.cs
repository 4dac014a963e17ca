// Stand-in for NGUI's tweens: a tween advances its factor by time each frame (after its delay), samples its curve and
// writes the value (alpha, scale, position), and raises onFinished when it reaches the end.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    /// <summary>
    /// NGUI's Method also has BounceIn and BounceOut; this stub knows only these four.
    /// </summary>
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

    public static UITweener current;
    public Method method = Method.Linear;
    public Style style = Style.Once;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public GameObject eventReceiver;
    public string callWhenFinished;

    bool m_Started;
    float m_StartTime;
    float m_Duration;
    float m_AmountPerDelta = 1000f;
    float m_Factor;

    public float amountPerDelta
    {
        get
        {
            if (m_Duration != duration)
            {
                m_Duration = duration;
                m_AmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(m_AmountPerDelta);
            }
            return m_AmountPerDelta;
        }
    }

    protected virtual void Start() { Update(); }

    protected void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float time = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
        if (!m_Started)
        {
            m_Started = true;
            m_StartTime = time + delay;
        }
        if (time < m_StartTime) return;
        m_Factor += amountPerDelta * delta;
        if (style == Style.Loop)
        {
            if (m_Factor > 1f) m_Factor -= Mathf.Floor(m_Factor);
        }
        else if (style == Style.PingPong)
        {
            if (m_Factor > 1f) { m_Factor = 1f - (m_Factor - Mathf.Floor(m_Factor)); m_AmountPerDelta = -m_AmountPerDelta; }
            else if (m_Factor < 0f) { m_Factor = -m_Factor; m_Factor -= Mathf.Floor(m_Factor); m_AmountPerDelta = -m_AmountPerDelta; }
        }
        if (style == Style.Once && (duration == 0f || m_Factor > 1f || m_Factor < 0f))
        {
            m_Factor = Mathf.Clamp01(m_Factor);
            Sample(m_Factor, true);
            enabled = false;
            if (current == null)
            {
                current = this;
                EventDelegate.Execute(onFinished);
                if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                {
                    eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
                }
                current = null;
            }
        }
        else
        {
            Sample(m_Factor, false);
        }
    }

    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        if (method == Method.EaseIn) val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
        else if (method == Method.EaseOut) val = Mathf.Sin(0.5f * Mathf.PI * val);
        else if (method == Method.EaseInOut) val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val, isFinished);
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }
    public void Play(bool forward)
    {
        m_AmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward) m_AmountPerDelta = -m_AmountPerDelta;
        enabled = true;
        Update();
    }

    public void ResetToBeginning()
    {
        m_Started = false;
        m_Factor = amountPerDelta < 0f ? 1f : 0f;
        Sample(m_Factor, false);
    }



    protected abstract void OnUpdate(float factor, bool isFinished);

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.m_Started = false;
        comp.duration = duration;
        comp.m_Factor = 0f;
        comp.m_AmountPerDelta = Mathf.Abs(comp.amountPerDelta);
        comp.style = Style.Once;
        comp.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
        // Unlike NGUI's Begin, which clears onFinished, this stub keeps the delegates already on a
        // reused tween, so they fire again when the new run ends.
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.enabled = true;
        return comp;
    }
}

public class TweenAlpha : UITweener
{
    [Range(0f, 1f)] public float from = 1f;
    [Range(0f, 1f)] public float to = 1f;
    float m_Own = 1f;

    /// <summary>
    /// Without a UIRect on the object, the alpha is only kept in m_Own and nothing drawn changes;
    /// NGUI's TweenAlpha also looks for a SpriteRenderer or a material.
    /// </summary>
    UIRect Rect { get { return GetComponent<UIRect>(); } }
    public float value
    {
        get { UIRect r = Rect; return r != null ? r.alpha : m_Own; }
        set { UIRect r = Rect; if (r != null) r.alpha = value; else m_Own = value; }
    }
    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace;
    public Vector3 value
    {
        get { return worldSpace ? transform.position : transform.localPosition; }
        set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
    }
    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}
