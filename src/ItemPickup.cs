/*
 * When the Player-tagged object enters this trigger, marks an item of Category as owned and
 * selected, hides the map model and shows the particle object. Start only logs references that are
 * unset.
 */
using UnityEngine;

[AddComponentMenu("qualaza/ItemPickup")]
public class ItemPickup : MonoBehaviour
{
    public ParticleSystem Particles;
    public GameObject ItemOnMap;

    public ItemManager.Categories Category;

    void Start()
    {
        if (this.Particles == null)
        {
            Debug.LogError(this.name + ": Particles is null");
        }

        if (this.ItemOnMap == null)
        {
            Debug.LogError(this.name + ": ItemOnMap is null");
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // SHOES_0_LEATHER equals 0, so this grants item 0 of whatever Category is set.
            ItemManager.AddItemOwned(this.Category, ItemManager.Items.SHOES_0_LEATHER);

            ItemManager.SelectItem(this.Category, ItemManager.Items.SHOES_0_LEATHER);

            this.ItemOnMap.SetActiveRecursively(false);
            this.Particles.gameObject.SetActiveRecursively(true);
        }
    }
}
