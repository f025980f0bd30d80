/*
 * On each enable, activates only the eps entry for MenuTarczeLevelEnabler.SelectedChapter and
 * deactivates the rest.
 */
using UnityEngine;

public class ChapterNameSelector : MonoBehaviour
{
    public GameObject[] eps;

    void OnEnable()
    {
        for (int i = 0; i < eps.Length; i++)
        {
            // Chapters count from 1, so chapter 1 shows eps[0]. A chapter number outside the array
            // shows none.
            if (MenuTarczeLevelEnabler.SelectedChapter == (i + 1))
            {
                eps[i].SetActiveRecursively(true);
            }
            else
            {
                eps[i].SetActiveRecursively(false);
            }
        }
    }

    void Update()
    {
    }
}
