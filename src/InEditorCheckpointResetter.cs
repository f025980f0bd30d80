/**
 * Attach to an empty gameobject in a scene to reset checkpoint variables after leaving playmode
 */

using UnityEngine;

internal class InEditorCheckpointResetter : MonoBehaviour
{
	private void OnApplicationQuit()
	{
		// Leaving playmode
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{
			GoToLevel.ResetCheckpoint();
		}
	}
}
