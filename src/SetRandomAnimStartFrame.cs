using UnityEngine;

public class SetRandomAnimStartFrame : MonoBehaviour
{
	public string animName = "seat";
	public float speedmul = 1;
	void OnEnable() {
		// always non-Random.insideUnitSphere: all basn anims start at same point in time, feels odd
		animation[animName].time = Random.Range(0, animation[animName].length);
		animation[animName].speed = speedmul;
	}
}
