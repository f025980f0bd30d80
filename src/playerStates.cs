/// <summary>
/// The hero's modes; a new PlayerMovement starts Idle.
/// </summary>
public enum playerStates {
	Idle,
	Running,
	Crouching,
	Attack,
	Jumping,
	Falling,
	Dead,
	Hit
}
