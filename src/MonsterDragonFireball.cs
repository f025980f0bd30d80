/*
 * When the Player enters the trigger, activates the Fireball, lets it fall under gravity and
 * unparents it so it moves on its own.
 */
using UnityEngine;

public class MonsterDragonFireball : MonoBehaviour 
{
    public GameObject Fireball;
	void Awake () 
	{
        if(Fireball == null)
        {
            Debug.LogError(name + ": Fireball is null");
        }
	}
	
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
           Fireball.SetActiveRecursively(true);
           
           Fireball.rigidbody.isKinematic = false;
           Fireball.rigidbody.useGravity = true;
           if (Fireball.transform.parent != null)
               Fireball.transform.parent.DetachChildren();
           // After unparenting, local rotation equals world rotation, so the fireball ends up
           // upright in world space.
           Fireball.transform.localRotation = Quaternion.identity;
        }
    }
}
