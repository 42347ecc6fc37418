// Replacement for NGUI's TweenRotation: tweens its object's local rotation between the Euler angles `from` and `to`.
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Euler(Lerp(from, to, factor));
	}
}
