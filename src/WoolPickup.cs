/*
 * Collectable wool: when the living player touches it, it waits 0.1 s, reports to the shared
 * WoolManager, hides itself and spawns its particle effect where it stood.
 */
using UnityEngine;
using System.Collections;

public class WoolPickup : MonoBehaviour 
{
	public NcParticleSystem Particles;

	/// <summary>
	/// Static, so only the first pickup to start searches for "WoolManager"; the rest reuse the
	/// cached component.
	/// </summary>
	private static WoolManager m_woolMgr=null;

	// Use this for initialization
	void Start ()
	{
		if (m_woolMgr == null)
		{
			GameObject go = GameObject.Find("WoolManager");
			
			if (go == null)
			{
				Debug.LogError("WoolManager not found");
			}			

			m_woolMgr = go.GetComponent<WoolManager>();
		}
	}

	void OnTriggerEnter(Collider other)
	{	
		if(other.gameObject.tag == "Player" && !PlayerHealth.IsDead)
		{
			StartCoroutine(Pickup());
		}
	}

	IEnumerator Pickup()
	{
		yield return new WaitForSeconds(0.1f);
		m_woolMgr.AddWool();
		gameObject.active = false;
		
		GameObject par = (GameObject)Instantiate(Particles.gameObject);
		par.transform.position = transform.position;
	}
}
