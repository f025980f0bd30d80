/*
 * Mirrors this component's enable state onto ToSync, activating or deactivating it with all its
 * children. Logs a warning when ToSync is unset.
 */
using UnityEngine;

[AddComponentMenu("qualaza/SyncEnabled")]
public class SyncEnabled : MonoBehaviour 
{
	public GameObject ToSync;
	
	void OnEnable ()
	{
		if(ToSync)
		{
			ToSync.SetActiveRecursively(true);
		}
		else
		{
			Debug.LogWarning(gameObject.name + ": ToSync is null");
		}
	}	
	
	void OnDisable ()
	{
		if(ToSync)
		{
			ToSync.SetActiveRecursively(false);
		}
		else
		{
			Debug.LogWarning(gameObject.name + ": ToSync is null");
		}
	}	
}
