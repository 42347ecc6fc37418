// Replacement for NGUI's UITweener: the base of the tweens; plays from 0 to 1 (or back) over its duration on the unscaled clock, one step each Update, applies the eased value and then runs its finish delegates.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
	}

	/// <summary>The easing of the tween's factor.</summary>
	public Method method = Method.Linear;

	[SerializeField] internal float duration = 1f;
	[SerializeField] internal float delay;
	[SerializeField] internal bool ignoreTimeScale = true;
	[SerializeField] internal List<EventDelegate> onFinished = new List<EventDelegate>();

	private float mFactor;
	private int mDirection = 1;
	private bool mStarted;
	private float mStartTime;

	private float Now { get { return ignoreTimeScale ? RealTime.time : Time.time; } }
	private float Delta { get { return ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime; } }

	private void Update()
	{
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = Now + delay;
		}
		if (Now < mStartTime)
			return;
		float step = duration > 0f ? Delta / duration : 1f;
		mFactor += step * mDirection;
		bool finished = duration <= 0f || (mDirection > 0 && mFactor >= 1f) || (mDirection < 0 && mFactor <= 0f);
		if (finished)
			mFactor = Mathf.Clamp01(mFactor);
		Sample(mFactor, finished);
		if (finished)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	/// <summary>Plays from where the tween is toward its end.</summary>
	public void PlayForward()
	{
		Play(true);
	}

	/// <summary>Plays from where the tween is back toward its start.</summary>
	public void PlayReverse()
	{
		Play(false);
	}

	private void Play(bool forward)
	{
		mDirection = forward ? 1 : -1;
		enabled = true;
	}

	/// <summary>Goes back to the beginning of the current direction (the start when playing forward, the end when playing in reverse) and applies it.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0 ? 1f : 0f;
		Sample(mFactor, false);
	}

	/// <summary>Makes the callback the only thing run when the tween finishes.</summary>
	public void SetOnFinished(EventDelegate.Callback del)
	{
		if (onFinished == null)
			onFinished = new List<EventDelegate>();
		EventDelegate.Set(onFinished, del);
	}

	private void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		if (method == Method.EaseIn)
			val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
		else if (method == Method.EaseOut)
			val = Mathf.Sin(0.5f * Mathf.PI * val);
		OnUpdate(val, isFinished);
	}

	/// <summary>Applies the tween's value at the eased factor (0 = from, 1 = to).</summary>
	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>Gets or adds the tween T on go and makes it play forward afresh over the duration: linear, no delay, no finish delegates.</summary>
	internal static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
			comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mDirection = 1;
		comp.duration = duration;
		comp.delay = 0f;
		comp.method = Method.Linear;
		if (comp.onFinished == null)
			comp.onFinished = new List<EventDelegate>();
		comp.onFinished.Clear();
		comp.enabled = true;
		return comp;
	}

	/// <summary>For a Begin with no duration: applies the end at once and stops.</summary>
	internal void FinishAtOnce()
	{
		mFactor = 1f;
		Sample(1f, true);
		enabled = false;
	}

	internal static float Lerp(float from, float to, float t)
	{
		return from + (to - from) * t;
	}

	internal static Vector3 Lerp(Vector3 from, Vector3 to, float t)
	{
		return new Vector3(Lerp(from.x, to.x, t), Lerp(from.y, to.y, t), Lerp(from.z, to.z, t));
	}
}
