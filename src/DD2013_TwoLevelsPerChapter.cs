/*
 * When the named scene is in the build, unlocks chapters one to five and resets level progress so
 * that exactly one level per chapter counts as completed.
 */
using UnityEngine;

public class DD2013_TwoLevelsPerChapter : MonoBehaviour
{
    void Start()
    {
        if (Application.CanStreamedLevelBeLoaded("DigitalDragons2013_dwa_levele_na_chapter"))
        {
            for (int i = 1; i <= 5; i++)
            {
                PlayerPrefs.SetInt(Chapter.ChapterPrefix + i, 1);
            }
            // Clears completion for levels one to ten of each of the five chapters before the five
            // chosen levels are marked below.
            for (int i = 1; i <= 5; i++)
            {
                for (int j = 1; j <= 10; j++)
                {
                    PlayerPrefs.SetInt("LevelCompleted-e" + i + "p" + j, 0);
                }
            }
            PlayerPrefs.SetInt("LevelCompleted-e1p7", 1);
            PlayerPrefs.SetInt("LevelCompleted-e2p6", 1);
            PlayerPrefs.SetInt("LevelCompleted-e3p3", 1);
            PlayerPrefs.SetInt("LevelCompleted-e4p5", 1);
            PlayerPrefs.SetInt("LevelCompleted-e5p7", 1);
            // The item preferences are overwritten as well, every time this runs.
            PlayerPrefs.SetInt("Cap", 0);
            PlayerPrefs.SetInt("Shoes", 0);
            PlayerPrefs.SetInt("Stick", 4);
            Debug.Log("DigitalDragons2013 edition - dwa_levele_na_chapter - not for resale!");
        }
    }
}
