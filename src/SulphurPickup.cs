/*
 * When an object tagged "Player" enters the trigger, hides this pickup and activates the particle
 * object if one is assigned.
 */
using UnityEngine;

public class SulphurPickup : MonoBehaviour
{
	public ParticleSystem Particles;

	// Use this for initialization
	void Start ()
	{
		if (Particles == null)
		{
			Debug.LogWarning(name + ": Particles is null");
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			gameObject.active = false;
			if (Particles != null)
			{
				Particles.gameObject.SetActiveRecursively(true);
			}
		}
	}
}
