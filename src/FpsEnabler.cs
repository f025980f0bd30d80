/*
 * A cheat-only button that flips the "FPS_Show" preference and shows or hides the FPS text and its
 * bevel copy at once.
 */
using UnityEngine;

/// <summary>
/// OnClick -> toggles fps visibility
/// </summary>
internal class FpsEnabler : MonoBehaviour
{
	public static readonly string PrefsKey = "FPS_Show";
	
	private bool cheat;
	private GUIText Text;
	private GUIText TextBevel;
	
	private void Start()
	{
		if (!LoadCheats.SceneExists())
		{
			gameObject.active = false;
			return;
		}
		cheat = true;
		GameObject text = GameObject.Find("GUI Text Fps");
		
		if (text != null)
		{
			Text = text.guiText;
			// The bevel text is the first child of the FPS text object.
			TextBevel = text.transform.GetChild(0).guiText;
		}
		else
		{
			gameObject.active = false;
		}
	}
	
	private void OnClick()
	{
		if (!cheat)
		{
			return;
		}
		// A missing preference counts as shown here, while FpsScript treats it as hidden.
		bool mode = PlayerPrefs.GetInt(PrefsKey, 1) == 1;
		mode = !mode;
		PlayerPrefs.SetInt(PrefsKey, mode ? 1 : 0);
		Text.enabled = mode;
		TextBevel.enabled = mode;
	}
}
