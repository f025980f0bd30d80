using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider))]
public class CoinsPickup : MonoBehaviour
{
	/// <summary>
	/// Coin pickup; the collider sits on a child, so its parent is deactivated on pickup.
	/// </summary>
	public NcParticleSystem Particles;
	public int ValueInCoins = 1;

	private static CoinsManager m_mgr = null;

	void Start()
	{
		if (m_mgr == null)
		{
			GameObject goMgr = GameObject.Find("CoinsManager");
			if (goMgr == null)
			{
				Debug.LogError("CoinsManager not found");
			}
			m_mgr = goMgr.GetComponent<CoinsManager>();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player" && !PlayerHealth.IsDead)
		{
			// A re-entry during the delay starts another coroutine; the first to end deactivates the
			// coin, which stops the others, so the coin counts once.
			StartCoroutine(Pickup());
		}
	}

	IEnumerator Pickup()
	{
        // A short delay before counting and hiding the coin.
        yield return new WaitForSeconds(0.1f);

		m_mgr.AddCoins(ValueInCoins);
		transform.parent.gameObject.SetActiveRecursively(false);

		GameObject par = (GameObject)Instantiate(Particles.gameObject);
		par.transform.position = transform.position;
	}
}
