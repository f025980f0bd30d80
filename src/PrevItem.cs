using UnityEngine;

public class PrevItem : MonoBehaviour
{

    void OnClick()
    {
        // Requires the shop panel at this path to carry an ItemManager.
        GameObject panel = GameObject.Find("Anchor ikonki/Panel");
        ItemManager myi = panel.GetComponent<ItemManager>();

        myi.PrevItem();
    }
}
