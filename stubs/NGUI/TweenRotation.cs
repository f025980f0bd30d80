// Stand-in for NGUI's TweenRotation: tweens the transform's localRotation between two sets of Euler angles
// (the angles are blended, so 0 to 180 turns half a turn the positive way).
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
	}
}
