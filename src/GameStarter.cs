using UnityEngine;

[AddComponentMenu("qualaza/GameStarter")]
public class GameStarter : MonoBehaviour 
{
	
	/// <summary>
	/// Restores normal time when a scene starts, since timeScale persists across scene loads.
	/// </summary>
	void Start () 
	{
		Time.timeScale = 1f;
	}
}
