/*
 * On Escape, or on a click when Clickable is set, clears CreditsEnd.DoEnd and loads LevelToLoad.
 */
using UnityEngine;

public class CreditsBack : MonoBehaviour
{
	public bool Clickable;
	public string LevelToLoad=string.Empty;
	// Update is called once per frame
	void Update ()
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
	
	void GoBack()
	{
		CreditsEnd.DoEnd = false;
		Application.LoadLevel(LevelToLoad);
	}
}
