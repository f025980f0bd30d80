/*
 * Sets this camera to sort transparent objects orthographically when it wakes.
 */
using UnityEngine;

internal class CameraSortFixer : MonoBehaviour
{
	[ExecuteInEditMode]
	void Awake()
	{
		camera.transparencySortMode = TransparencySortMode.Orthographic;
	}
}
