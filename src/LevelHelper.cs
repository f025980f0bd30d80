/*
 * Derives the chapter and level from the loaded scene name and caches them until that name
 * changes. The sixth character is the chapter digit, with 0 read as chapter 1 and chapters 4 and 5
 * swapped. Chapter 1 takes its level from the text after that digit minus one; other chapters take
 * it from the text after the dash.
 */
using UnityEngine;

public static class LevelHelper
{
    private static string name = string.Empty;

    private static int chapter = -1;
    private static int level = -1;

    public static int GetChapter()
    {
        ParseName();
        return chapter;
    }

    public static int GetLevel()
    {
        ParseName();
        return level;
    }

    public static string FormatLevelCompleted(int chapter, int lvl)
    {
        return string.Format("{0}e{1}p{2}",
                                        LevelCompleted.CompletedPrefix,
                                        chapter,
                                        lvl);
    }

    private static void ParseName()
    {
        if (name == Application.loadedLevelName)
        {
            return;
        }
        // Storing the name before parsing makes the nested GetChapter call return at once instead
        // of recursing.
        name = Application.loadedLevelName;

        string strChapter = Application.loadedLevelName.Substring(5, 1);
        // If the digit fails to parse, chapter becomes 0 and level keeps its value from the
        // previous scene.
        if (int.TryParse(strChapter, out chapter))
        {
            if (chapter == 0)
            {
                chapter = 1;
            }
            else if (chapter == 5)
            {
                chapter = 4;
            }
            else if (chapter == 4)
            {
                chapter = 5;
            }

            // kazda mapa jest reprezentowana przez inicjal
            // swiata, myslnik i numer poziomu w danym swiecie
            // np. mapa 4-8, oznacza 8 mape w 4 swiecie

            if (GetChapter() == 1)
            {
                // specjalny nieporzadek w pierwszym swiecie,
                // zeby zachowac zgodnosc z poprzednia wersja

                string strLevel = Application.loadedLevelName.Substring(6);

                // For example, "Mapa_003" gives substring "03", so level 2.
                if (int.TryParse(strLevel, out level))
                {
                    level -= 1;
                }
            }
            else
            {
                // For example, "Mapa_3-7" gives substring "7", so level 7.
                string strLevel = Application.loadedLevelName.Substring(7);
                int.TryParse(strLevel, out level);
            }
        }
    }

    public static bool DefinedDisableGetCoins()
    {
        // True when a scene named "DisableGetCoins" can be loaded.
        return Application.CanStreamedLevelBeLoaded("DisableGetCoins");
    }


}
