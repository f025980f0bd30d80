/*
 * Makes a cloud platform solid once the player stands on it. RealCollider starts as a trigger.
 * While the player is inside this trigger box, a downward ray from near the player's feet looks
 * for the "platforma" layer. A hit makes RealCollider solid and moves it to the Default layer.
 */
using UnityEngine;

///<summary>
/// Script for the collision trigger box.
///</summary>
public class CloudCollisionDetector : MonoBehaviour 
{
	public BoxCollider RealCollider;

	/// <summary>
	/// The ray mask, foot offset and ground layer are static, filled on the first check and shared
	/// by every cloud.
	/// </summary>
	static int m_rayMask = 0;
	static Vector3 m_colH = Vector3.zero;

	static int layerGround = 0;

	void Start()
	{
		RealCollider.isTrigger = true;
	}

    void OnTriggerEnter(Collider other)
    {
		// The isTrigger check stops further rays once this cloud has turned solid.
		if (this.enabled && RealCollider.isTrigger && other.CompareTag("Player"))
		{
            CheckPos(other);
		}
    }

    void OnTriggerStay(Collider other)
    {
		if (this.enabled && RealCollider.isTrigger && other.CompareTag("Player"))
		{
            CheckPos(other);
		}
    }

    void CheckPos(Collider other)
    {
        if (m_rayMask == 0)
        {
			m_rayMask = 1 << LayerMask.NameToLayer("platforma");

			CapsuleCollider col = other as CapsuleCollider;
			// The offset is 0.4 of the capsule height: for height 2, it is 1 − 0.2 = 0.8 below the
			// centre. The ray starts there and reaches 2 units down.
			m_colH = new Vector3(0, col.height/2 - col.height/10, 0);

			layerGround = LayerMask.NameToLayer("Default");
        }

		if (Physics.Raycast(other.transform.position - m_colH, Vector3.down, 2, m_rayMask))
		{
			// gracz stoi na chmurze
			// zgoda na przejscie miedzy obiektami
			RealCollider.isTrigger = false;
			RealCollider.gameObject.layer = layerGround;
		}
    }
}
