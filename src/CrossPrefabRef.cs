using UnityEngine;

/// <summary>
/// Components added to prefabs and shouldn't change
/// </summary>
public class CrossPrefabRef : MonoBehaviour 
{
	
	/// <summary>
	/// Plain holder for a reference assigned in the inspector; nothing here reads it.
	/// </summary>
	public GameObject StoredRef;

}
