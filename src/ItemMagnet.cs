/*
 * Attaches a WoolMagnet to a sheep-tagged collider each time it enters this trigger sphere,
 * passing it T and this transform. In Awake the object deactivates itself unless the sheep magnet
 * is the selected MISC item.
 */
using UnityEngine;

public class ItemMagnet : MonoBehaviour
{

    public float Radius = 1.0f;
    public float T = 0.2f;

    void Awake()
    {
        // The magnet only stays active while the sheep magnet is the MISC selection.
        if (ItemManager.GetItemSelected(ItemManager.Categories.MISC) != ItemManager.Items.MISC_2_MAGNET_SHEEP)
        {
            this.gameObject.active = false;
        }

        // Radius is copied only here, so later changes to the field do not resize the sphere.
        this.GetComponent<SphereCollider>().radius = this.Radius;
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("sheep"))
        {
            WoolMagnet wm = other.gameObject.AddComponent<WoolMagnet>();
            wm.T = this.T;
            wm.Player = this.transform;
        }
    }

}
