/*
 * Logs this object's world position every frame.
 */
using UnityEngine;

public class ShowPos : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		Debug.Log(transform.position);

	}
}
