/*
 * On start, if the flag that MenuToOpenOnLoadSetter stores equals 1, clicks the MenuOpenOther
 * found in its children and resets the flag to 0.
 */
using UnityEngine;

public class MenuToOpenOnLoadGo : MonoBehaviour 
{

    // Use this for initialization
    void Start()
    {
        bool goToChapters = PlayerPrefs.GetInt(MenuToOpenOnLoadSetter.PrefsKey, 0) == 1;

        if (goToChapters)
        {
            GetComponentInChildren<MenuOpenOther>().OnClick();
            // Clearing the flag makes each setting trigger the jump once.
            PlayerPrefs.SetInt(MenuToOpenOnLoadSetter.PrefsKey, 0);
        }
    }
}
