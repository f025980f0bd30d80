/*
 * On click, finds the ItemManager on "Anchor ikonki/Panel" and steps to the next available item.
 */
using UnityEngine;

public class NextItem : MonoBehaviour
{

    void OnClick()
    {
        GameObject panel = GameObject.Find("Anchor ikonki/Panel");
        ItemManager itemManager = panel.GetComponent<ItemManager>();

        itemManager.NextItem();
    }
}
