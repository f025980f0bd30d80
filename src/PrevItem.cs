/*
 * On click, finds the ItemManager on "Anchor ikonki/Panel" and steps back to the previous
 * available item.
 */
using UnityEngine;

public class PrevItem : MonoBehaviour
{

    void OnClick()
    {
        GameObject panel = GameObject.Find("Anchor ikonki/Panel");
        ItemManager itemManager = panel.GetComponent<ItemManager>();

        itemManager.PrevItem();
    }
}
