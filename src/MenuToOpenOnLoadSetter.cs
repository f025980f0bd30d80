/*
 * Sets the PlayerPrefs flag read by MenuToOpenOnLoadGo to 1, either on enable when DoOnEnable is
 * set or on a press whose down argument is false, and also whenever Escape is pressed.
 */
using UnityEngine;

public class MenuToOpenOnLoadSetter : MonoBehaviour
{
    public readonly static string PrefsKey = "MenuGoToChapters";

    public bool DoOnEnable = false;

    void OnPress(bool down)
    {
        // Skipped when DoOnEnable is set, so that mode sets the flag only on enable and Escape.
        if (!DoOnEnable && !down)
        {
            SetPrefs();
        }
    }

    void OnEnable()
    {
        if (DoOnEnable)
        {
            SetPrefs();
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SetPrefs();
        }
    }

    void SetPrefs()
    {
        PlayerPrefs.SetInt(PrefsKey, 1);
    }
    
}
