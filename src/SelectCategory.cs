/*
 * When a press is released, switches the ItemManager found on "Anchor ikonki/Panel" to Category
 * and resets it to item 0.
 */
using UnityEngine;

public class SelectCategory : MonoBehaviour
{

    public ItemManager.Categories Category;

    void OnPress(bool down) {
        if (!down)
        {
            GameObject panel = GameObject.Find("Anchor ikonki/Panel");
            ItemManager itemManager = panel.GetComponent<ItemManager>();

            itemManager.SelectCategory(Category);
        }
    }
}
