using UnityEngine;

[AddComponentMenu("qualaza/GoToLevel (On Click)")]
public class GoToLevel : MonoBehaviour
{
	public string LevelToLoad = string.Empty;
	
	public GameObject LabelLoading;
	
	public bool Async;
	
	private void Start () 
	{
		if (string.IsNullOrEmpty(LevelToLoad))
		{
			Debug.LogError("LevelToLoad is null");
		}
	}
	
	private void OnClick ()
	{
		if (enabled == false)
		{
			return;
		}
		// The trade-show edition remaps targets first; the remap changes LevelToLoad for later
		// clicks too.
		if (Application.CanStreamedLevelBeLoaded("DigitalDragons2013_dwa_levele_na_chapter"))
		{
			DD2013_OnClick();
		}
		
		if (LabelLoading != null)
		{
			LabelLoading.SetActiveRecursively(true);
		}
		
		// "this" reloads the current scene. Only the button named "Button Restart" clears the
		// checkpoint, so other reloads resume from it.
		if (LevelToLoad == "this")
		{
			if (name == "Button Restart")
			{
				ResetCheckpoint();
			}
			if (Async)
			{
				Application.LoadLevelAsync(Application.loadedLevelName);
			}
			else
			{
				Application.LoadLevel(Application.loadedLevelName);
			}
		}
		else
		{
			// reset checkpoint if we are restarting a level
			// or if we are going to the checkpoint, obviously cannot reset checkpoints!
			ResetCheckpoint();
			
			if (Async)
			{
				Application.LoadLevelAsync(LevelToLoad);
			}
			else
			{
				Application.LoadLevel(LevelToLoad);
			}
		}
	}
	
	public static void ResetCheckpoint()
	{
		PlayerPrefs.SetInt(CheckpointTrigger.PrefsKeyCheckpoint, 0);
		Debug.Log("Checkpoint reset");
	}
	
	/// <summary>
	/// Chapter start maps jump to the one level shown for that chapter. The map after it returns to
	/// MainMenu.
	/// </summary>
	void DD2013_OnClick()
	{
		//After each movie show diffrent maps (1 map per 1 chapter)
		if (LevelToLoad == "Mapa_003") //After 1st chapter movie
		{
			LevelToLoad = "Mapa_009";
		}
		else if (LevelToLoad == "Mapa_010")
		{
			LevelToLoad = "MainMenu";
		}
		if (LevelToLoad == "Mapa_2-2") //After 2nd chapter movie
		{
			LevelToLoad = "Mapa_2-7";
		}
		else if (LevelToLoad == "Mapa_2-8")
		{
			LevelToLoad = "MainMenu";
		}
		if (LevelToLoad == "Mapa_3-2") //After 3rd chapter movie
		{
			LevelToLoad = "Mapa_3-4";
		}
		else if (LevelToLoad == "Mapa_3-5")
		{
			LevelToLoad = "MainMenu";
		}
		if (LevelToLoad == "Mapa_5-2") //After 5rd chapter movie
		{
			LevelToLoad = "Mapa_5-6";
		}
		else if (LevelToLoad == "Mapa_5-7")
		{
			LevelToLoad = "MainMenu";
		}
		if (LevelToLoad == "Mapa_4-2") //After 4rd chapter movie
		{
			LevelToLoad = "Mapa_4-8";
		}
		else if (LevelToLoad == "Mapa_4-9")
		{
			LevelToLoad = "MainMenu";
		}
	}
}
