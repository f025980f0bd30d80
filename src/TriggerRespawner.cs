using UnityEngine;

/// <summary>
/// Has no behaviour; it may serve only as a marker component.
/// </summary>
public class TriggerRespawner : MonoBehaviour {

    // Use this for initialization
	void Start () {
	
	}
}
