/*
 * Each LateUpdate, copies a shared rotation from CoinsManager's coin, gem or crown transform, so
 * every visible item of one type turns in step. Items off screen are skipped. The manager is
 * looked up once and kept in a static field.
 */
using UnityEngine;

public class CoinsRotator : MonoBehaviour
{
	public enum RotateType
	{
		Coin,
		Gem,
		Crown,
	}
	public RotateType WhichRotation;

	private static CoinsManager m_mgr = null;
	private bool m_visible;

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

	/// <summary>
	/// These two callbacks follow whether this object's renderer is seen by any camera.
	/// </summary>
	void OnBecameVisible()
	{
		m_visible = true;
	}

	void OnBecameInvisible()
	{
		m_visible = false;
	}

	void LateUpdate()
	{
		if (m_visible)
		{
			switch (WhichRotation)
			{
				case RotateType.Coin:
					transform.localRotation = m_mgr.RotationCoin.localRotation;
					break;

				case RotateType.Gem:
					transform.localRotation = m_mgr.RotationGem.localRotation;
					break;

				case RotateType.Crown:
					transform.localRotation = m_mgr.RotationCrown.localRotation;
					break;
			}
		}
	}
}
