/*
 * On click, stores NewLanguage under "GameLanguage", raises the static LanguageChanged flag, and
 * sends "SetRotSpeed" to the parent and all its children.
 */
using UnityEngine;

public class LanguageChanger : MonoBehaviour
{
    public static readonly string PrefsKey = "GameLanguage";

    public static bool LanguageChanged = true;

    [SerializeField]
    public string NewLanguage;

    void OnClick()
    {
        PlayerPrefs.SetString(LanguageChanger.PrefsKey, NewLanguage);

        LanguageChanged = true;

        transform.parent.BroadcastMessage("SetRotSpeed");
    }
}
