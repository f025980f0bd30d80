using UnityEngine;

/// <summary>
/// The hero's health on CapsulePlayer; IsDead holds the current level's state.
/// </summary>
public class PlayerHealth : MonoBehaviour {

	public static bool IsDead;

	public GameObject ParticleSmokePrefab;
	public int health = 100;

	void Awake() {
		IsDead = false;
	}

	/// <summary>
	/// The water death (sink true) leaves the animation to Deadly, which plays "Sink".
	/// </summary>
	public void PlayerDie(bool sink) {
		IsDead = true;
		GetComponent<PlayerMovement>().current_mode = playerStates.Dead;
		if (sink) {
			SendMessage("PlayerSinkResetJump");
		} else {
			GetComponent<Animation3D>().play_animation("Dead");
		}
	}

	public void apply_damage(int damage) {
		health -= damage;
		if (health <= 0) {
			PlayerDie(false);
		}
	}

	void SetAnim(string name) {
		GetComponent<Animation3D>().play_animation(name);
	}
}
