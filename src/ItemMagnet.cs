using UnityEngine;

/// <summary>
/// Adds a WoolMagnet to each sheep entering the trigger sphere, pulling it toward this player's
/// transform.
/// </summary>
public class ItemMagnet : MonoBehaviour
{

    public float Radius = 1.0f;
    public float T = 0.2f;

    void Awake()
    {
        // The magnet only stays active when the MISC selection equals value 2, the same number as
        // MISC_2_MAGNET_SHEEP.
        if (ItemManager.GetItemSelected(ItemManager.Categories.MISC) != ItemManager.Items.SHOES_2_HORNED_STUN)
        {
            this.gameObject.active = false;
        }

        this.GetComponent<SphereCollider>().radius = this.Radius;
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("sheep"))
        {
            // Adds another WoolMagnet each time the same sheep re-enters the trigger.
            WoolMagnet wm = other.gameObject.AddComponent<WoolMagnet>();
            wm.T = this.T;
            wm.Player = this.transform;
        }
    }

}
