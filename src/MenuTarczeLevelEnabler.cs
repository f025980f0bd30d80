/*
 * Prepares the level-selection screen for the chapter chosen through the static SelectedChapter.
 * Awake gathers the ten LevelEnabler fields into an array. Each OnEnable hands the chosen
 * chapter's stored help reference to HowToPlay, has every level button check its enabled state,
 * and at the end of the frame deactivates the helps root and loading panel. OnDisable pushes both
 * panels out to z = 5000.
 */
using UnityEngine;
using System.Collections;

public class MenuTarczeLevelEnabler : MonoBehaviour
{
    /// <summary>
    /// Chapter numbers start at 1 and -1 means none was chosen; OnEnable expects a value from 1 to
    /// Helps.Length.
    /// </summary>
    public static int SelectedChapter = -1;

    //Level Enabler stuff
    public UIAnchor LevelButtonsParent;
    public GameObject PanelLoading;

    public PopupCloser HowToPlay;
    public GameObject HelpsRoot;
    public GameObject HelpsEp1;
    public GameObject HelpsEp2;
    public GameObject HelpsEp3;
    public GameObject HelpsEp4;
    public GameObject HelpsEp5;

    public LevelEnabler eXp0;
    public LevelEnabler eXp1;
    public LevelEnabler eXp2;
    public LevelEnabler eXp3;
    public LevelEnabler eXp4;
    public LevelEnabler eXp5;
    public LevelEnabler eXp6;
    public LevelEnabler eXp7;
    public LevelEnabler eXp8;
    public LevelEnabler eXp9;

    [HideInInspector]
    public GameObject[] Helps;
    LevelEnabler[] m_buttonsArray;

    void Awake()
    {
        // Array slots 0 to 9 follow the field numbers, and every slot must be set because OnEnable
        // calls each one.
        if (m_buttonsArray == null)
        {
            m_buttonsArray = new LevelEnabler[10];
            m_buttonsArray[0] = eXp0;
            m_buttonsArray[1] = eXp1;
            m_buttonsArray[2] = eXp2;
            m_buttonsArray[3] = eXp3;
            m_buttonsArray[4] = eXp4;
            m_buttonsArray[5] = eXp5;
            m_buttonsArray[6] = eXp6;
            m_buttonsArray[7] = eXp7;
            m_buttonsArray[8] = eXp8;
            m_buttonsArray[9] = eXp9;
        }
    }

    void OnEnable()
    {
        // Built from the five episode fields only when empty, so later enables reuse it.
        if (Helps == null || Helps.Length == 0)
        {
            Helps = new GameObject[5];
            Helps[0] = HelpsEp1;
            Helps[1] = HelpsEp2;
            Helps[2] = HelpsEp3;
            Helps[3] = HelpsEp4;
            Helps[4] = HelpsEp5;
        }

        if(SelectedChapter < 1 || SelectedChapter > Helps.Length)
        {
            Debug.LogError(name + ": Invalid SelectedChapter");
        }

        // Chapters map to zero-based slots, so chapter 1 reads Helps[0] and chapter 5 reads
        // Helps[4].
        HowToPlay.NextToOpen = Helps[SelectedChapter - 1].GetComponent<CrossPrefabRef>().StoredRef;
                

        foreach(LevelEnabler enablerScript in m_buttonsArray)
         enablerScript.CheckEnabled();
             
       // Deferred to a coroutine so the panels change only after this frame ends.
       StartCoroutine(UpdateLocks());
    }

    void OnDisable()
    {
      if(HelpsRoot != null)
       HelpsRoot.transform.localPosition = new Vector3(0.0f, 0.0f, 5000.0f);
       
       if(PanelLoading != null)
       PanelLoading.transform.localPosition = new Vector3(0.0f, 0.0f, 5000.0f);
    }
        
    System.Collections.IEnumerator UpdateLocks()
    {
        yield return new WaitForEndOfFrame();
        
        HelpsRoot.SetActiveRecursively(false);
        PanelLoading.SetActiveRecursively(false);

        // Returns the now inactive loading panel from the z = 5000 set in OnDisable to z = -250.
        PanelLoading.transform.localPosition = new Vector3(0.0f, 0.0f, -250.0f);
    }  

}
