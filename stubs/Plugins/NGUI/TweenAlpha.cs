// Replacement for NGUI's TweenAlpha: tweens the alpha of the widget or panel on its object (or the first one below it) from `from` to `to`.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	private UIRect mRect;
	private float mValue = 1f;

	private UIRect Target
	{
		get
		{
			if (mRect == null)
			{
				mRect = GetComponent<UIRect>();
				if (mRect == null)
					mRect = GetComponentInChildren<UIRect>();
			}
			return mRect;
		}
	}

	private float value
	{
		get { return Target != null ? Target.alpha : mValue; }
		set
		{
			mValue = value;
			if (Target != null)
				Target.alpha = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Lerp(from, to, factor);
	}

	/// <summary>Fades the object's alpha from its current value to alpha over duration seconds.</summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		if (duration <= 0f)
			comp.FinishAtOnce();
		return comp;
	}
}
