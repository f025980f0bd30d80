/*
 * On every enable, also applies speedmul as the speed of the named state; animName must name a
 * state on the Animation component.
 */
using UnityEngine;

public class SetRandomAnimStartFrame : MonoBehaviour
{
	public string animName = "seat";
	public float speedmul = 1;
	void OnEnable() {
		// A random start time, so these animations do not all start at the same point in time, which feels odd.
		animation[animName].time = Random.Range(0, animation[animName].length);
		animation[animName].speed = speedmul;
	}
}
