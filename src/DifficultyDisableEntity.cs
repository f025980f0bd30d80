using UnityEngine;

/// <summary>
/// Attach to an entity to disable if mode is/not Hard
/// </summary>
[AddComponentMenu("qualaza/DifficultyDisableEntity")]
public class DifficultyDisableEntity : MonoBehaviour
{
	public bool DisableOnCasual;
	public bool DisableOnHard;
	
	/// <summary>
	/// Reads the mode once at Start, so a later difficulty change does not re-enable entities.
	/// </summary>
	void Start() 
	{
		// With both flags set the entity is disabled in either mode.
		if (DisableOnCasual && DisableOnHard)
		{
			Debug.LogError("Entity \"" + name + "\" disabled on both difficulties");
		}
		
		if (PrefsCache.HardMode && DisableOnHard)
		{
			gameObject.SetActiveRecursively(false);
		}
		if (!PrefsCache.HardMode && DisableOnCasual)
		{
			gameObject.SetActiveRecursively(false);
		}
	}
}
