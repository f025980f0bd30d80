/*
 * While its renderer is visible, copies the rotation of the "WoolManager" object, which carries
 * the WoolRotator, onto this object each late update. All visible wool therefore turns in step.
 */
using UnityEngine;

[AddComponentMenu("qualaza/WoolRotateSetter")]
public class WoolRotateSetter : MonoBehaviour 
{
	/// <summary>
	/// Shared by all instances and looked up only by the first one to wake.
	/// </summary>
	private static Transform m_rotator=null;
	
	private bool m_on=false;
	
	void Awake()
	{		
		if (m_rotator == null)
		{
			GameObject go = GameObject.Find("WoolManager");
			if (go == null)
			{
				Debug.LogError("Wool Manager not found");
			}

			if (go.GetComponent<WoolRotator>() == null)
			{
				Debug.LogError("Sheep rotator not found");
			}

			m_rotator = go.transform;
		}
	}

	void OnBecameVisible()
	{
		m_on=true;	
	}

	void OnBecameInvisible()
	{
		m_on=false;	
	}

	void LateUpdate () 
	{
		if (m_on)
		{
			transform.rotation = m_rotator.rotation;
		}
	}
}
