using UnityEngine;

/// <summary>
/// nie ma cap to wylaczamy nasluch 
/// </summary>
public class ItemCapsDisabler : MonoBehaviour
{
	private bool m_once = true;
	
	/// <summary>
	/// Checks once in the first LateUpdate, after the cap objects have had their Start. With no cap
	/// it deactivates the whole object; otherwise it disables only this script.
	/// </summary>
	private void LateUpdate()
	{
		if (m_once)
		{
			m_once = false;
			if (GameObject.Find("capForGame_01") == null && GameObject.Find("capForGame_02") == null)
			{
				gameObject.active = false;
			}
			else
			{
				enabled = false;
			}
		}
	}
}
