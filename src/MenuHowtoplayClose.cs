/*
 * Closes a help popup found among its children on Escape or click, then restores either the
 * Buttony panel or normal time scale depending on BackToButtons.
 */
using UnityEngine;

public class MenuHowtoplayClose : MonoBehaviour 
{
	public GameObject Buttony;
    public bool BackToButtons = true;

	void Start () 
	{
	    if(Buttony == null)
	        Debug.LogError("Panel Buttony not found");
	}

	void Update()
	{
        // Once no child holds a PopupHelpSeenSaver, the panel deactivates itself and re-enables
        // MenuHwBack's Escape handling.
        PopupHelpSeenSaver helpSaver = GetComponentInChildren<PopupHelpSeenSaver>();
        if (helpSaver == null)
        {
            gameObject.active = false;
            MenuHwBack.On = true;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnClick();            
        }
	}

    void OnClick()
    {
        PopupHelpSeenSaver helpSaver = GetComponentInChildren<PopupHelpSeenSaver>();

        if (helpSaver != null)
        {
            // Requests are ignored while the popup's fader is mid-transition, so a close cannot
            // begin during an open or close.
            if (helpSaver.GetComponent<PopupFader>().IsClosing || helpSaver.GetComponent<PopupFader>().IsOpening)
            {
                return;
            }

            if (BackToButtons)
            {
                Buttony.SetActiveRecursively(true);
            }
            else
            {
                // When not returning to the buttons, the game is resumed at normal speed.
                Time.timeScale = 1.0f;                    
            }

            helpSaver.SendMessage("ClosePopup");
        }        
    }
}
