/*
 * Deactivates its object at Awake, Start or OnEnable as chosen, at most once per component, hiding
 * either the whole hierarchy or only this object.
 */
using UnityEngine;

[AddComponentMenu("qualaza/HideOnStart")]
public class HideOnStart : MonoBehaviour
{ 
	public bool Recursively = true;
	
	public enum HideMode
	{
		OnAwake,
		OnStart,
		OnEnable,
	}
	
	public HideMode Mode = HideMode.OnStart;
	
	private bool m_once = true;
	
	private void Awake()
	{
		if (Mode == HideMode.OnAwake)
		{
			DoHide();
		}
	}
	
	private void Start()
	{
		if (Mode == HideMode.OnStart)
		{
			DoHide();
		}
	}
	
	private void OnEnable()
	{
		if (Mode == HideMode.OnEnable)
		{
			DoHide();
		}
	}
	
	private void DoHide()
	{
		// The flag keeps OnEnable mode from hiding the object again after it is re-enabled.
		if (m_once)
		{
			m_once = false;
			if (Recursively)
			{
				gameObject.SetActiveRecursively(false);
			}
			else
			{
				gameObject.active = false;
			}
		}
	}
}
