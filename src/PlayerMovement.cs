using UnityEngine;

/// <summary>
/// Drives the hero's horizontal motion each physics step; vertical velocity is left to the
/// rigidbody and to PlayerJumping.
/// </summary>
public class PlayerMovement : MonoBehaviour {

	public Transform player_graphic_pointer; //this controls where the player is actually facing
	public int plus_rotate_angle;

	public bool freeze_player;
	public bool player_can_move = true;

	public float max_walking_speed = 8.0f;
	public float max_running_speed = 8.0f;

	public float gain_move_speed = 12f;
	public float lose_move_speed = 0.5f;

	public float x_add_axis = 0; // Use for Playground (PLEASE specify only for Playground)
	public string x_axis_name = "Horizontal";
	public string y_axis_name = "Vertical";

	public string run_button_name = "Fire2";
	public bool hold_button_to_run = false;
	//this boolean can be changed to have the player keep running after you bump the run button
	public float current_speed; //this is the current speed, modified by animation

	public int movement_direction = 1;
	public bool can_extra_boost = true;
	public float time_till_boost = 3f;
	public float max_boost_speed = 12f;
	
	private float max_speed;

	public playerStates current_mode; //this determines which state the player is in
	bool wall_left;
	bool wall_right;
	
	private float last_max_speed;
	public Vector3 last_velocity;
	public Animation3D animation_3d_component;

	public string animation_idle = "Idle";
	public string animation_walk = "Walk";
	public string animation_run = "Run";
	public string animation_slide = "Slide";
	public string animation_runslide = "RunSlide";
	public string animation_stop = "Stop";
	public string animation_boost = "Boost";
	public string animation_goal = "Goal";

	public bool use_mobile_input = true;

	public Transform boost_graphic;
	private Transform boost_pointer;
	private float boost_count_down;
	
    public void play_animation(string name) {
        animation_3d_component.play_animation(name);
	}
	
	public void play_animation_same_layer(string name) {
        animation_3d_component.play_animation_same_layer(name);
	}

	public void play_animation_forced(string name) {
        animation_3d_component.play_animation_forced(name);
	}

	private int return_ani_ID(string name) {
		return animation_3d_component.return_ani_ID(name);
	}

	private int current_animation() {
        return animation_3d_component.current_animation;
	}

	private float m_colliderRadius;
	private float m_colliderH;
	private bool AniIsPlaying() {
		return animation_3d_component.character_pointer.animation.isPlaying;
	}

	private AudioClip sound_boost;
	private bool sound_muted = false;

	public void PlaySound(AudioClip sound) {
		if(sound && !sound_muted) {
			AudioSource.PlayClipAtPoint(sound, transform.position);
		}
	}
	
	private PlayerJumping playerJump;
	private int layerCoins;
	void Start () {
		// Zero sleep velocity keeps the body awake even when it is nearly still.
		rigidbody.sleepVelocity = 0;
		tag = "Player";
		layerCoins = LayerMask.NameToLayer("coins");
		playerJump = GetComponent<PlayerJumping>();
		
		CapsuleCollider cc = GetComponent<CapsuleCollider>();
		m_colliderRadius = cc.radius;
		// Half height, so the foot line in local space is -m_colliderH.
		m_colliderH = cc.height / 2;
		
        animation_3d_component = GetComponent<Animation3D>();
		
		if (!player_graphic_pointer) {
            player_graphic_pointer = transform;
		}

		// The axis is fixed at start from x_add_axis; nothing here updates it, so the hero runs
		// whenever that value is non-zero.
		m_axis = new Vector2(x_add_axis, 0);
	}
	
	Vector2 m_axis;
	
	public Vector2 return_real_axis() {
		if(!player_can_move) {
			return Vector2.zero;
		}
		return m_axis;
	}
	
    private bool return_real_run() {
		Debug.LogError("Not Implemented");
		return false;
	}
    private bool checkWalls;
	private bool stuck = false;
	private bool stuckStill = false;
	void FixedUpdate() {
		// Kinematic while frozen stops gravity and collisions from moving the hero; it is reset
		// every step once unfrozen.
		if(freeze_player) {
            rigidbody.isKinematic = true;
			return;
		}
        rigidbody.isKinematic = false;
		
		last_velocity = rigidbody.velocity;
		//check to see if boost graphic is still there, then remove it when no longer in boost
		if (boost_pointer) {
			Destroy (boost_pointer.gameObject);
		}
		
		//turn on gravity so the character doesn't hover
		if (current_mode == playerStates.Dead && !rigidbody.useGravity) {
            rigidbody.useGravity = true;
		}
		
		//check to see if hit animation is over, then set player to idle
		if (current_mode == playerStates.Hit && !AniIsPlaying()) {
			current_mode = playerStates.Idle; //set back to what it was
			play_animation (animation_idle);
		}
		
		//get out of function if player isn't in these modes
		if (current_mode != playerStates.Idle && current_mode != playerStates.Running 
		    && current_mode != playerStates.Crouching && current_mode != playerStates.Attack) {
			return;
		}
		
		//Set the facing direction to held direction
		if (current_mode == playerStates.Running || current_mode == playerStates.Crouching) {
			if (return_real_axis().x != 0) {
				movement_direction = 1; //player always runs forward on mobile
			}
		}
		
		//turns back to idle if there is no input and breaks out of function
		if (Mathf.Abs(return_real_axis().x) < 0.01f || !player_can_move) {
			if (current_mode != playerStates.Idle && current_mode != playerStates.Dead) {
				current_mode = playerStates.Idle;
				play_animation (animation_idle);
				last_max_speed = 0;
			} 
		}
		
		if (player_can_move) {
			if (current_mode == playerStates.Running || current_mode == playerStates.Crouching) {
				// With axis 0.5 and max_running_speed 8, max_speed is 4.
				max_speed = max_running_speed * Mathf.Abs(return_real_axis().x); //modify speed based on current input
				
				//check for the boost to trigger
				if (current_speed == max_running_speed) {
					boost_count_down -= Time.deltaTime;
				} else {
					boost_count_down = time_till_boost;
				}
			}
		}

		//slow down the player if speed decreases
		if (max_speed < last_max_speed) {
			max_speed = last_max_speed-lose_move_speed*Time.deltaTime;
		} else {
			//set this so there won't be animation spam
			last_max_speed = max_speed;
		}
		
		//get up and running
		if (Mathf.Abs(return_real_axis().x) > 0.01f && player_can_move && current_mode == playerStates.Idle)
		{
			last_max_speed = 0;
			current_mode = playerStates.Running;
			play_animation_same_layer(animation_run);
		}
		if (wall_right) {
			// Against a right wall speed restarts from 1 so the hero does not keep pushing at full
			// speed.
			current_speed = 1;
		}
        if (Mathf.Abs(return_real_axis().x) > 0.02f) {
			// With gain_move_speed 12 and deltaTime 0.02, speed rises by 0.24 per step until it
			// reaches max_speed.
			current_speed = Mathf.Clamp(current_speed + gain_move_speed * Time.deltaTime, max_speed * -1, max_speed);	
		} else {
			//slow down the player if there's no axis inputs
			current_speed = Mathf.Clamp(current_speed - lose_move_speed * Time.deltaTime, 0, max_speed);
		}

		//move the player
        rigidbody.velocity = new Vector3(current_speed * movement_direction, rigidbody.velocity.y, rigidbody.velocity.z);
		
		
		//Switch to running if speed gets high enough
		if (current_mode != playerStates.Attack && current_speed >= max_walking_speed) {
			current_mode = playerStates.Running;
			play_animation (animation_run);
			boost_count_down = time_till_boost;
		}
		
		if (current_mode != playerStates.Idle) {
			last_max_speed = max_speed;
		}
	}
	
	void OnCollisionEnter(Collision collisionInfo) {
        // Contacts are ignored while Hit so the knockback is not altered.
        if (current_mode != playerStates.Hit) { 
            wall_left = false;
            wall_right = false;
            playerJump.wall_left = false;
            playerJump.wall_right = false;
			foreach (ContactPoint contact in collisionInfo.contacts)
			{
				Vector3 hitPosition = transform.InverseTransformPoint(contact.point);
				Vector3 normalAngles = Quaternion.FromToRotation(Vector3.up, contact.normal).eulerAngles;
				// A contact near the capsule bottom whose normal tilts 20 to 80 degrees counts as
				// a steep slope; gravity is turned off so the hero does not slide back.
				if(hitPosition.y < (- m_colliderH + m_colliderRadius+0.05f) && normalAngles.z > 20 && normalAngles.z < 80) {
					//stuck in gore
					rigidbody.useGravity = false;
					stuck = true;
				}
				// The left threshold (half the radius) is looser than the right one (0.75 of the
				// radius).
				if(hitPosition.x <= -m_colliderRadius * 0.5f) {
					wall_left = true;	
					playerJump.wall_left = true;
					playerJump.block_left = 0.2f;
					// A 0.005 nudge away from the wall and restoring the pre-hit vertical velocity
					// stop the wall from catching the hero mid-jump.
					transform.position = transform.position + new Vector3(0.005f,0,0);
					rigidbody.velocity = new Vector3(rigidbody.velocity.x, last_velocity.y, rigidbody.velocity.z);
			    } else if(hitPosition.x >= m_colliderRadius * 0.75f) {
					wall_right = true;
					playerJump.wall_right = true;
					playerJump.block_left = 0.2f;
					transform.position = transform.position + new Vector3(-0.005f, 0, 0);
					rigidbody.velocity = new Vector3(rigidbody.velocity.x, last_velocity.y, rigidbody.velocity.z);	
				}
			}
		}
	}

	/// <summary>
	/// Wall flags are rebuilt from scratch every contact step, so they only hold while a contact
	/// lasts.
	/// </summary>
	void OnCollisionStay(Collision collisionInfo) {
        wall_left = false;
        wall_right = false;
        playerJump.wall_left = false;
        playerJump.wall_right = false;
		stuckStill = false;
		foreach (ContactPoint contact in collisionInfo.contacts) {
			// Sheep and coin contacts never count as walls or slopes.
			if(
				collisionInfo.gameObject.CompareTag("sheep") ||
				collisionInfo.gameObject.layer == layerCoins) {
				continue;	
			}
			Vector3 hitPosition = transform.InverseTransformPoint(contact.point);
			if(stuck) {
				Vector3 normalAngles = Quaternion.FromToRotation(Vector3.up, contact.normal).eulerAngles;
				//still touching gore
				if(normalAngles.z > 30 && normalAngles.z < 80) {
					stuckStill = true;	
				}
				
			} else if(hitPosition.x < (-m_colliderRadius * 0.75f)) {
                wall_left = true;
				playerJump.wall_left = true;
				transform.position = transform.position + new Vector3(0.005f,0,0);
			} else if(hitPosition.x > (m_colliderRadius * 0.75f)) {
				wall_right = true;
				playerJump.wall_right = true;
				transform.position = transform.position + new Vector3(-0.005f,0,0);
			}
		}
		
		if(stuck && stuckStill) {
			// While still on the slope the hero is pushed forward 0.005 per contact step to climb
			// it.
			transform.position = transform.position + new Vector3(0.005f,0,0);
		}
		
		// Touching a wall or leaving the slope clears stuck and restores gravity.
		if(wall_left || wall_right || (stuck && !stuckStill)) {
			stuck = false;
			rigidbody.useGravity = true;
		}
	}

	/// <summary>
	/// Any contact ending restores gravity, even if another slope contact remains.
	/// </summary>
	void OnCollisionExit(Collision collisionInfo) {
		wall_left = false;
		wall_right = false;
        rigidbody.useGravity = true;
	}
	
	private playerStates m_stateOld;

	private void PlayerFreeze() {
		freeze_player = true;	
	}

	private void PlayerUnFreeze() {
		freeze_player = false;	
	}

	public void PlayerStop() {
		max_running_speed = 0;	
	}

	private void PlayerSpeedUp(float multiplier) {
		max_running_speed *= multiplier;	
	}

 	private void DoMute() {
		// A stored value of 1 mutes; a missing key means sound on.
		sound_muted = PlayerPrefs.GetInt("Sound", 0) == 1;
	}

	/// <summary>
	/// Attack(true) must precede Attack(false); a second Attack(true) overwrites the saved state
	/// with Attack.
	/// </summary>
	private void Attack(bool on) {
		if(on) {
			m_stateOld = current_mode; 
           	current_mode = playerStates.Attack;
		}
		else {
			current_mode = m_stateOld;
		}
	}
}
