/*
 * On click, while enabled, wipes all PlayerPrefs and forces ConsumablesCache to refresh.
 */
using UnityEngine;

class MenuPrefsReset : MonoBehaviour
{
    public void OnClick()
    {
        if (enabled)
        {
            PlayerPrefs.DeleteAll();
            ConsumablesCache.ForceRefresh();
        }
    }
}
