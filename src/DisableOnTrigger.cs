using UnityEngine;

/// <summary>
/// When the player enters, turns the referenced collider into a trigger, so it no longer blocks
/// movement.
/// </summary>
public class DisableOnTrigger : MonoBehaviour
{
	public BoxCollider Trigger;
	
	private void OnTriggerEnter(Collider other) 
	{
		if (other.gameObject.tag == "Player")
		{
			Trigger.isTrigger = true;
		}
	}
}
