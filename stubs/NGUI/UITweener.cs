// Stands in for NGUI's tweens (UITweener, TweenPosition, TweenAlpha, TweenScale) and EventDelegate: an enabled
// tween moves its value from 'from' to 'to' over 'duration' seconds of game time (after 'delay'), then disables
// itself and calls its onFinished handlers.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    Callback mCallback;

    public EventDelegate(Callback call) { mCallback = call; }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    // Calls the handler; false when its target is gone or has no such parameterless method.
    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        if (target == null)
            return false;
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m != null)
            {
                m.Invoke(target, null);
                return true;
            }
        }
        return false;
    }
}

[StandInComponent]
public abstract class UITweener : MonoBehaviour
{
    public float delay = 0f;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;
    int mDirection = 1;
    bool mStarted;
    float mStartTime;

    public float tweenFactor { get { return mFactor; } }

    protected void Update()
    {
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = Time.time + delay;
        }
        if (Time.time < mStartTime)
            return;

        // The factor grows linearly and the tween always stops at its end in this stub; NGUI's
        // UITweener also applies its animation curve and can keep playing in its Loop and PingPong
        // styles.
        mFactor += (duration > 0f ? Time.deltaTime / duration : 1f) * mDirection;
        if (mFactor >= 1f || mFactor <= 0f)
        {
            mFactor = mFactor >= 1f ? 1f : 0f;
            OnUpdate(mFactor);
            enabled = false;
            foreach (EventDelegate d in new List<EventDelegate>(onFinished))
                d.Execute();
        }
        else
        {
            OnUpdate(mFactor);
        }
    }

    public void PlayForward() { Play(1); }

    public void PlayReverse() { Play(-1); }

    void Play(int direction)
    {
        mDirection = direction;
        enabled = true;
    }

    // Back to the start of the current direction, without playing.
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0 ? 1f : 0f;
        OnUpdate(mFactor);
    }

    protected abstract void OnUpdate(float factor);

    protected static Vector3 Lerp(Vector3 a, Vector3 b, float f)
    {
        return new Vector3(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f);
    }
}

[StandInComponent]
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor) { transform.localPosition = Lerp(from, to, factor); }
}

[StandInComponent]
public class TweenScale : UITweener
{
    public Vector3 from = new Vector3(1f, 1f, 1f);
    public Vector3 to = new Vector3(1f, 1f, 1f);

    protected override void OnUpdate(float factor) { transform.localScale = Lerp(from, to, factor); }
}

[StandInComponent]
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        // Only a UIWidget on the same object fades in this stub; NGUI's TweenAlpha also fades
        // other rects, such as a UIPanel.
        UIWidget w = GetComponent<UIWidget>();
        if (w != null)
            w.alpha = from + (to - from) * factor;
    }
}
