/*
 * Draws a debug button for each explosion prefab, the first half down the left edge and the rest
 * down the right, and spawns the clicked prefab at (0, 2, 0).
 */
using UnityEngine;

public class demoGUI : MonoBehaviour {

	public GameObject[] explosions;

	void OnGUI ()
	{
		for (int i = 0; i < explosions.Length / 2; i++)
		{
			GUI.color = new Color(1f, 0.75f, 0.5f);
			if ( GUI.Button( new Rect(10,10+(i*30),100,20), explosions[i].name))
			{
				Instantiate(explosions[i], new Vector3(0f, 2f, 0f), Quaternion.identity);
			}
		}
		
		int k = 0;
		// With an odd count the right column gets the extra entry, so 5 prefabs give 2 left and 3
		// right.
		for (int i = explosions.Length / 2; i < explosions.Length; i++)
		{
			GUI.color = new Color(1f, 0.75f, 0.5f);
			if ( GUI.Button( new Rect(Screen.width - 120,10+(k*30),100,20), explosions[i].name))
			{
				Instantiate(explosions[i], new Vector3(0f, 2f, 0f), Quaternion.identity);
			}
			k++;
		}
	}
}
