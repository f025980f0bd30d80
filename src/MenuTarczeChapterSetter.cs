/*
 * On click, stores ChapterNum in the static chapter that MenuTarczeLevelEnabler reads in OnEnable.
 */
using UnityEngine;

public class MenuTarczeChapterSetter : MonoBehaviour 
{
    public int ChapterNum = -1;
    void OnClick()
    {
        MenuTarczeLevelEnabler.SelectedChapter = ChapterNum;
    }
}
