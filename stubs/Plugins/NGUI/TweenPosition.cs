// Replacement for NGUI's TweenPosition: tweens its object's local position from `from` to `to`.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localPosition = Lerp(from, to, factor);
	}

	/// <summary>Moves the object from its current local position to pos over duration seconds.</summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		if (duration <= 0f)
			comp.FinishAtOnce();
		return comp;
	}
}
