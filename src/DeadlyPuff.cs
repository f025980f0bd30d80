/*
 * Spawns the player's smoke particle prefab at the player's position whenever the player collides
 * with this object.
 */
using UnityEngine;

internal class DeadlyPuff : MonoBehaviour
{
	private void OnCollisionEnter(Collision info)
	{
		if (info.gameObject.CompareTag("Player"))
		{
			PlayerHealth health = info.gameObject.GetComponent<PlayerHealth>();
			Instantiate(health.ParticleSmokePrefab, info.transform.position, Quaternion.identity);
		}
	}
}
