/*
 * Keeps the fireball's rigidbody from rotating and deactivates it on colliding with anything
 * tagged ground or most.
 */
using UnityEngine;

public class MonsterDragonFireballDeactivate : MonoBehaviour 
{
    void Start()
    {
        rigidbody.freezeRotation = true;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "ground" || collision.gameObject.tag == "most")
        {
            gameObject.active = false;
        }
    }

}
