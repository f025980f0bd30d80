/*
 * Handles the Escape key for a menu screen while the static On flag allows it, either quitting the
 * application or activating ToOpen and deactivating this object's whole root hierarchy.
 */
using UnityEngine;

[AddComponentMenu("qualaza/MenuHwBack")]
public class MenuHwBack : MonoBehaviour
{
    public GameObject ToOpen;
    public bool QuitGame = false;

    bool m_once = true;

    public static bool On = true; //aby przyciskami na klawiaturze nie wychodzic poza popupy

    void OnEnable()
    {
        // Re-arms the one-time mute call each time the object is enabled.
        m_once = true;
    }

	void Update () 
	{
        if (!On)
            return;

        if (m_once)
        {
            m_once = false;
            // Runs on the first allowed Update after each enable.
            SoundMuterMenu.DoMuteAll();
        }

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(QuitGame)
            {
                Application.Quit();
            }
            else
            {
                ToOpen.SetActiveRecursively(true);
                transform.root.gameObject.SetActiveRecursively(false);
            }
        }
	}
}
