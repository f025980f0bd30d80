/*
 * Handles the player's time in the air on top of PlayerMovement, reading and writing its
 * current_mode, current_speed and movement_direction directly. Each Update turns the one-frame
 * JumpKeyDown and JumpKeyUp flags into ground jumps, air jumps and early jump cuts, and steers
 * horizontally while airborne. It also casts a ray downward to switch between Falling and Idle,
 * applying optional fall damage on landing. Both key flags are cleared at the end of every Update
 * that is not cut short. FixedUpdate adds jump_force while Jumping or Falling.
 */
using UnityEngine;

public class PlayerJumping : MonoBehaviour {

    public static bool JumpKeyDown = false;
    public static bool JumpKeyUp = false;



    /// <summary>
    /// Presses count only while PlayerMovement allows moving; return_real_jump_up does the same for
    /// releases.
    /// </summary>
    private bool return_real_jump()
    {
        if (!playerMovement.player_can_move)
        {
            return false;
        }
        return JumpKeyDown;
    }

    private bool return_real_jump_up()
    {
        if (!playerMovement.player_can_move)
        {
            return false;
        }
        return JumpKeyUp;
    }

    public bool rotate_in_air = false;    
    
    public string jump_button_name = "Jump";
    private bool stop_jumping = false;        
    public float air_control = 4;
    public float jump_strength = 8;
    /// <summary>
    /// Air speed cap, refreshed every frame the player is not Jumping and held during the jump.
    /// </summary>
    private float real_max_jump_speed = 0;
    public float max_fall_speed = 20;
    public bool can_stop_jumping = true;
    public float stop_jumping_speed = 8;
    public float max_jump_speed = 6;
    public bool movement_speed_overwrite = true;
    /// <summary>
    /// Added every physics step while airborne; the default is a constant extra pull downward.
    /// </summary>
    public Vector3 jump_force = -Vector3.up;
    public LayerMask ignore_layer = -5;
    /// <summary>
    /// Extra jumps allowed in the air: with 0, the ground jump sets jumped to 1 and the air test 1
    /// &lt;= 0 fails; with 1, a second jump passes 1 &lt;= 1 and sets jumped to 2.
    /// </summary>
    public int multi_jumps = 0;
    /// <summary>
    /// 0 on the ground, 1 after the first jump, 2 after any air jump; landing resets it.
    /// </summary>
    public int jumped = 0;
    public PlayerMovement playerMovement;
    public PlayerHealth playerHealth;

    private void Start() {
        playerMovement = GetComponent<PlayerMovement>();
        if (GetComponent<PlayerHealth>())
        {
            playerHealth = GetComponent<PlayerHealth>();
        }

        mycollider = GetComponent<CapsuleCollider>();
        real_max_jump_speed = max_jump_speed;

        rayLayerMask = 0;
        // The & 31 keeps the shift within the 32-bit mask; the ray only sees the Default and
        // deadly layers.
        rayLayerMask |= 1 << (LayerMask.NameToLayer("Default") & 31);
        rayLayerMask |= 1 << (LayerMask.NameToLayer("deadly") & 31);
        // Ground tolerance is half the collider's height plus 0.1, so a height of 2 gives 1.1.
        to_bottom = (mycollider.bounds.size.y / 2f) + 0.1f;
    }

    public bool wall_left = false;
    public bool wall_right = false;
    public Vector3 last_velocity;

    //Fall damage
    public bool falldamage = false;
    public float falldamage_distance = 15f;
    private float temp_fall_distance_y = 0f;
    public int falldamage_minus_health = 50;
    public bool falldamage_hit_animation = true;

    //Animation
    public string animation_jump = "Jump";
    public string animation_fall = "Fall";
    public string animation_multijump = "Multijump";

    //Sounds
    public AudioClip sound_jump;
    public AudioClip sound_doublejump;

    private CapsuleCollider mycollider;
    private int rayLayerMask;
    public RaycastHit raycast_down;
    private float min_falling_speed = 0;

    /// <summary>
    /// Seconds left during which steering left or right is ignored; Update counts them down to 0.
    /// </summary>
    public float block_left = 0;
    public float block_right = 0;


    private void jump_now(int direction)
    {
        Debug.Log("jump now");
        force_to_jump = true;
        jumped = 0;
    }

    void Update () {
      

        // Nothing runs while frozen or dead, so the key flags stay set until a later full Update.
        if (playerMovement.freeze_player || playerMovement.current_mode == playerStates.Dead)
        {
            return;
        }

        if (playerMovement.current_mode == playerStates.Hit)
        {
            temp_fall_distance_y = transform.position.y;
            return;
        }

        // The air speed cap is the larger of max_jump_speed and the ground speed at takeoff. It
        // stays fixed while Jumping. Without movement_speed_overwrite it stays max_jump_speed.
        if (movement_speed_overwrite && playerMovement.current_mode != playerStates.Jumping)
        {
            if (playerMovement.current_speed > max_jump_speed)
            {
                real_max_jump_speed = playerMovement.current_speed;
            }
            else
            {
                real_max_jump_speed = max_jump_speed;
            }
        }
        // Clamped at 0 so the exact == 0 steering tests pass once the time runs out.
        block_left = Mathf.Max(0, block_left - Time.deltaTime);
        block_right = Mathf.Max(0, block_right - Time.deltaTime);
        // Because the start height keeps updating while Jumping, fall damage after a jump counts
        // from roughly the apex, not the takeoff.
        if (playerMovement.current_mode != playerStates.Falling)
        {
            temp_fall_distance_y = transform.position.y;
        }

        if (return_real_jump())
        {
            // Grounded players may always jump; airborne ones only while jumped <= multi_jumps.
            // Crouching blocks the jump.
            if ((playerMovement.current_mode != playerStates.Jumping && playerMovement.current_mode != playerStates.Falling) || jumped <= multi_jumps)
            {
                if (playerMovement.current_mode != playerStates.Crouching)
                {
                    min_falling_speed = 0;
                    // The first jump makes jumped 1; any later one pins it at 2, which picks the
                    // multijump animation and sound.
                    if (jumped == 0)
                    {
                        jumped++;
                    }
                    else
                    {
                        jumped = 2;
                    }
                    playerMovement.current_mode = playerStates.Jumping;
                    if (jumped == 1)
                    {
                        playerMovement.play_animation(animation_jump);
                        playerMovement.PlaySound(sound_jump);
                    }
                    else
                    {
                        playerMovement.play_animation(animation_multijump);
                        playerMovement.PlaySound(sound_doublejump);
                        // Clears an earlier early release so it does not keep cutting the new air
                        // jump.
                        stop_jumping = false;
                    }

                    // Vertical velocity is replaced, not added to, so an air jump starts at full
                    // strength even mid-fall.
                    rigidbody.velocity = new Vector3(rigidbody.velocity.x, jump_strength, rigidbody.velocity.z);
                }
            }
        }


        if (rigidbody.velocity.y < 0 && playerMovement.current_mode == playerStates.Jumping)
        {
            playerMovement.play_animation(animation_fall);
            playerMovement.current_mode = playerStates.Falling;
        }

        if (playerMovement.current_mode == playerStates.Jumping || playerMovement.current_mode == playerStates.Falling)
        {
            // Jumping entered without a press here counts as the first jump, leaving only air
            // jumps.
            if (jumped == 0 && playerMovement.current_mode == playerStates.Jumping)
            {
                jumped = 1;




            }
            if (playerMovement.current_mode == playerStates.Falling)
            {
                min_falling_speed = rigidbody.velocity.y;
            }

            // Speed toward a side flagged by wall_left or wall_right drops to 0.
            if (wall_left && playerMovement.movement_direction == -1)
            {
                playerMovement.current_speed = 0;
            }

            if (wall_right && playerMovement.movement_direction == 1)
            {
                playerMovement.current_speed = 0;
            }

            // Stick past the 0.2 dead zone against the movement direction brakes at air_control
            // per second; at speed 0 the direction flips and later frames accelerate. Speed 2 with
            // air_control 4 takes 0.5 seconds to stop before turning.
            if (playerMovement.return_real_axis().x < -0.2f && block_left == 0)
            {
                if (playerMovement.movement_direction == 1)
                {
                    if (playerMovement.current_speed == 0)
                    {
                        playerMovement.movement_direction = -1;
                    }
                    playerMovement.current_speed -= air_control * Time.deltaTime;
                }
                else {

                    playerMovement.current_speed += air_control * Time.deltaTime;
                }

            }

            if (playerMovement.return_real_axis().x > 0.2f && block_right == 0)
            {

                if (playerMovement.movement_direction == -1)
                {
                    if (playerMovement.current_speed == 0)
                    {
                        playerMovement.movement_direction = 1;
                    }
                    playerMovement.current_speed -= air_control * Time.deltaTime;
                }
                else {

                    playerMovement.current_speed += air_control * Time.deltaTime;
                }

            }

            // Speed stays between 0 and the air cap; movement_direction carries the sign.
            playerMovement.current_speed = Mathf.Clamp(playerMovement.current_speed, 0, real_max_jump_speed);


            // Horizontal velocity is set outright from speed and direction, overriding any x
            // velocity from physics.
            rigidbody.velocity = new Vector3(playerMovement.current_speed * playerMovement.movement_direction, rigidbody.velocity.y, rigidbody.velocity.z);

            if (playerMovement.current_mode == playerStates.Falling)
            {
                rigidbody.velocity = new Vector3(rigidbody.velocity.x, Mathf.Min(min_falling_speed, rigidbody.velocity.y), rigidbody.velocity.z);
            }

            // Releasing the key while still rising starts the cut, which takes stop_jumping_speed
            // (8 by default) off vertical velocity each second until the mode leaves Jumping.
            if (can_stop_jumping && return_real_jump_up() && playerMovement.current_mode == playerStates.Jumping)
            {
                stop_jumping = true;
            }

            if (stop_jumping)
            {
                rigidbody.velocity -= new Vector3(0, stop_jumping_speed * Time.deltaTime, 0);
            }

            if (playerMovement.current_mode != playerStates.Jumping)
            {
                stop_jumping = false;
            }
        }
        raycast_down.point = Vector3.zero;
        if (Physics.Raycast(transform.position, Vector3.up * -1, out raycast_down, 10, rayLayerMask))
        {
            float dist = Vector3.Distance(raycast_down.point, transform.position);

            // Ground farther than to_bottom starts a fall unless already airborne or crouching,
            // and the fall height is taken from here.
            if (dist > to_bottom || raycast_down.point == Vector3.zero)
            {
                if (playerMovement.current_mode != playerStates.Jumping && playerMovement.current_mode != playerStates.Falling && playerMovement.current_mode != playerStates.Crouching)
                {
                    playerMovement.play_animation(animation_fall);
                    playerMovement.current_mode = playerStates.Falling;
                    temp_fall_distance_y = transform.position.y;
                }
            }

            // Landing within to_bottom while Falling returns to Idle and resets the counters. With
            // falldamage on, a drop from y 20 to 4 (16 units) meets the default 15 and costs 50
            // health; playerHealth is only assigned in Start if a PlayerHealth component exists.
            if (Vector3.Distance(raycast_down.point, transform.position) < to_bottom && playerMovement.current_mode == playerStates.Falling)
            {
                playerMovement.play_animation(playerMovement.animation_idle);
                playerMovement.current_mode = playerStates.Idle;

                jumped = 0;
                min_falling_speed = 0;

                if (falldamage)
                {
                    if (falldamage_distance <= Mathf.Abs(temp_fall_distance_y - transform.position.y))
                    {
                        playerHealth.apply_damage(falldamage_minus_health);
                    }
                    temp_fall_distance_y = transform.position.y;
                }

            }
        }
        else
        {
            // No ground within 10 units: the player is detached from any parent transform and
            // starts falling if not already airborne.
            if (transform.parent != null)
            {
                transform.parent = null;
            }
            if (playerMovement.current_mode != playerStates.Jumping && playerMovement.current_mode != playerStates.Falling)
            {
                playerMovement.play_animation(animation_fall);
                playerMovement.current_mode = playerStates.Falling;
                temp_fall_distance_y = transform.position.y;
            }
        }
        // Caps downward speed: with max_fall_speed 20, a velocity.y of -25 becomes -20.
        rigidbody.velocity = new Vector3(rigidbody.velocity.x, Mathf.Max(max_fall_speed * -1, rigidbody.velocity.y), rigidbody.velocity.z);

        JumpKeyDown = false;
        JumpKeyUp = false;
    }

    public float to_bottom = 0;
    
    private bool force_to_jump = false;

	void FixedUpdate () {

        if (playerMovement.current_mode == playerStates.Jumping || playerMovement.current_mode == playerStates.Falling)
        {
            rigidbody.AddForce(jump_force, ForceMode.Force);
        }

	}

    private bool not_on_ground()
    {
        // Counts as airborne when the last ray hit lies beyond to_bottom or belongs to an object
        // tagged climbgotrough.
        if (Vector3.Distance(raycast_down.point, transform.position) > to_bottom || raycast_down.transform.tag == "climbgotrough")
        {
            return true;
        }
        return false;
    }

    private void enable_multijump()
    {
        multi_jumps = 1;
    }

    /// <summary>
    /// Multiplies, so repeated calls compound: 8 times 1.5 twice gives 18.
    /// </summary>
    void PlayerHigherJump(float multiplier)
    {
        jump_strength = jump_strength * multiplier;

    }
    void PlayerSinkResetJump()
    {
        jump_force = Vector3.zero;

    }

    /// <summary>
    /// Replaces the whole velocity, zeroing horizontal motion, and starts a jump counted as the
    /// first, so further jumps follow the multi_jumps rule.
    /// </summary>
    public void Bump(float vY)
    {
        rigidbody.velocity = new Vector3(0, vY, 0);

        playerMovement.current_mode = playerStates.Jumping;
        playerMovement.play_animation(animation_jump);
        jumped = 1;
    }
}
