/*
 * Each physics step moves this object the fraction T of the remaining gap toward Player, unless
 * Deactivated is set; T 0.1 closes 10% per step.
 */
using UnityEngine;

public class WoolMagnet : MonoBehaviour
{
	public Transform Player;
	public float T;
	static public bool Deactivated=false;

	void FixedUpdate()
	{
		if (!Deactivated)
		{
			transform.position = Vector3.Lerp(transform.position, Player.position, T);
		}
	}
}
