/*
 * Keeps only the title sprite for the current chapter and destroys the other four. It writes the
 * level number into a label and lays the title and label out side by side. Chapters 1 to 5 map to
 * Meadow, Village, City, Castle and Cave; here 4 is Castle and 5 is Cave, unlike the field order.
 */
using UnityEngine;

public class PauseChapterShow : MonoBehaviour {

  public UISprite Meadow;
  public UISprite Village;
  public UISprite City;
  public UISprite Cave;
  public UISprite Castle;

  public UILabel LabelLevel;

  UISprite m_epSprite;

  void Awake() {
    switch (LevelHelper.GetChapter()) {
      case 1: m_epSprite = Meadow; break;
      case 2: m_epSprite = Village; break;
      case 3: m_epSprite = City; break;
      case 4: m_epSprite = Castle; break;
      case 5: m_epSprite = Cave; break;
      // With any other chapter, m_epSprite stays null and all five sprites are destroyed.
      default: Debug.LogError("incorrect episode nr"); break;
    }

    // DestroyImmediate removes the unused sprites right away rather than at the end of the frame.
    if (m_epSprite != Meadow)
      DestroyImmediate(Meadow.gameObject);
    if (m_epSprite != Village)
      DestroyImmediate(Village.gameObject);
    if (m_epSprite != City)
      DestroyImmediate(City.gameObject);
    if (m_epSprite != Cave)
      DestroyImmediate(Cave.gameObject);
    if (m_epSprite != Castle)
      DestroyImmediate(Castle.gameObject);

    LabelLevel.text = string.Format(" {0}", LevelHelper.GetLevel());

    // The label width is its relative size times its x scale, and the title width is taken from
    // the sprite's x scale.
    float levelWidth = LabelLevel.relativeSize.x * LabelLevel.transform.localScale.x;
    float titleWidth = m_epSprite.transform.localScale.x;

    // For example, with the title at x 0, title width 200 and label width 60, the title moves to
    // -30 and the label to -30 + 100 + 60 = 130.
    m_epSprite.transform.localPosition = new Vector3(
      m_epSprite.transform.localPosition.x - levelWidth / 2.0f,
      m_epSprite.transform.localPosition.y,
      m_epSprite.transform.localPosition.z
    );

    LabelLevel.transform.localPosition = new Vector3(
      m_epSprite.transform.localPosition.x + titleWidth / 2.0f + levelWidth,
      LabelLevel.transform.localPosition.y,
      LabelLevel.transform.localPosition.z
    );
  }
}
