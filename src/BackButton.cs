/*
 * Loads LevelToLoad on Escape, or on click when Clickable. It resets time scale to 1 so a paused
 * game runs again in the next scene.
 */
using UnityEngine;

[AddComponentMenu("qualaza/Back Button")]
public class BackButton : MonoBehaviour 
{
	public PopupFader Fader;
    public string LevelToLoad = string.Empty;
    public bool Clickable = false;

	void Update() 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			GoBack();
		}
	}

	void OnClick()
	{
        if (Clickable)
        {
            GoBack();
        }
	}

	private void GoBack()
	{
		// Nothing happens without a Fader or while it is opening or closing, so a back press
		// during a transition is ignored.
		if (Fader != null && !Fader.IsOpening && !Fader.IsClosing)        
		{
			Time.timeScale = 1;
			Application.LoadLevel(LevelToLoad);
		}
	}
}
