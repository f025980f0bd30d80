/*
 * Swaps the sprite's atlas replacement for a per-language atlas loaded from Resources at
 * localized/<lang>-<base>. The language comes from prefs and defaults to eng. Awake strips a
 * three-character language prefix from the current atlas name to get the base name. With OnStart
 * set, the swap happens once in Awake; otherwise Update attempts it every frame.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(UISprite))]
[AddComponentMenu("qualaza/NGUI Sprite Localizer")]
public class NGUISpriteLocalizer : MonoBehaviour {

  private string m_atlasName;
  private UISprite m_uiSprite;

  public bool OnStart = true;
  private string m_lang = string.Empty;

  void Awake() {
    m_uiSprite = gameObject.GetComponent<UISprite>();

    m_atlasName = m_uiSprite.atlas.name;
    // For example, an atlas named eng-Menu gives the base name Menu. The name needs at least four
    // characters for this index.
    if (m_atlasName[3] == '-')
      m_atlasName = m_atlasName.Substring(4);

    if (OnStart)
      ChangeAtlasRef();
  }

  [ExecuteInEditMode]
  void Update() {
    if (!OnStart)
      ChangeAtlasRef();
  }

  void ChangeAtlasRef()
  {
    string currLang = PlayerPrefs.GetString(LanguageChanger.PrefsKey, "eng");

    // Skips all work while the language is the same as at the last swap.
    if (m_lang == currLang)
      return;

    string atlasName = currLang + "-" + m_atlasName;

    // If the replacement already matches, m_lang is left unchanged, so this check repeats on later
    // calls.
    if (m_uiSprite.atlas.replacement != null && m_uiSprite.atlas.replacement.name == atlasName)
      return;

    string path = "localized/" + atlasName;
    m_uiSprite.atlas.replacement = (UIAtlas)Resources.Load(path, typeof(UIAtlas));

    m_lang = currLang;
    Debug.Log(gameObject.name + ": Language changed to \"" + currLang + "\" (" + path + ")");
  }
}
