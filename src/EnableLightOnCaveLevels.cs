/*
 * Outside chapter 5 it hides itself. In chapter 5 on devices matching the listed graphics strings,
 * it switches on the scene's two lights at fixed intensities and then hides itself. On other
 * devices it stays active.
 */
using UnityEngine;

public class EnableLightOnCaveLevels : MonoBehaviour
{
	private void Start()
	{
		if (LevelHelper.GetChapter() != 5)
		{
			gameObject.SetActiveRecursively(false);
		}
		else if (SystemInfo.graphicsDeviceVersion.Contains("1.0")
			|| SystemInfo.graphicsDeviceVersion.Contains("1.1")
			|| SystemInfo.graphicsDeviceName.Contains("GC800 core"))
		{
			GameObject allLights = GameObject.Find("/AllLights");
			allLights.SetActiveRecursively(true);
			Light[] lights = allLights.GetComponentsInChildren<Light>(true);
			if (lights.Length != 2)
			{
				Debug.LogError("wrong number of lights");
			}
			lights[0].intensity = 0.39f;
			lights[1].intensity = 0.98f;
			gameObject.SetActiveRecursively(false);
		}
	}
}
