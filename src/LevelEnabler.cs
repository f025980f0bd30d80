/*
 * Sets up a level button for the chapter chosen in MenuTarczeLevelEnabler. Level 0 is always
 * playable; any other LevelNum is playable only if the level with that number is recorded as
 * completed, which is the map before the one the button loads. It also fills GoToLevel with the
 * scene name to load.
 */
using UnityEngine;
public class LevelEnabler : MonoBehaviour
{
    public int LevelNum;
    public HideOnEnable on;
    public HideOnEnable off;

    public void CheckEnabled()
    {
        bool enable = true;
        int chapterSelected = MenuTarczeLevelEnabler.SelectedChapter;

        if (LevelNum != 0)
        {
            enable =
                    PlayerPrefs.GetInt(
                            LevelHelper.FormatLevelCompleted(chapterSelected, LevelNum),
                                0) == 1;

            // on and off are switched only for locked-capable buttons; level 0 leaves them
            // unchanged.
            on.Hidden = (enable != true);
            off.Hidden = (enable == true);
        }

        GoToLevel goTo = this.gameObject.GetComponent<GoToLevel>();
        goTo.enabled = enable;
        // Chapters 4 and 5 are swapped for the scene name, matching LevelHelper's swap. For
        // example, chapter 4 with LevelNum 2 loads "Mapa_5-3".
        if (chapterSelected == 4)
        {
            chapterSelected = 5;
        }
        else if (chapterSelected == 5)
        {
            chapterSelected = 4;
        }
        if (MenuTarczeLevelEnabler.SelectedChapter == 1)
        {
            // Chapter 1 scenes are numbered three digits; for example, LevelNum 2 loads
            // "Mapa_004".
            goTo.LevelToLoad = string.Format("Mapa_{0:000}", LevelNum + 2);
        }
        else
        {
            goTo.LevelToLoad= string.Format("Mapa_{0}-{1}", chapterSelected, LevelNum + 1);
        }
    }
}
