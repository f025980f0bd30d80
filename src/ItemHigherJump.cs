/*
 * At start, sends the jump multiplier to the player object through PlayerHigherJump, if the player
 * exists.
 */
using UnityEngine;

public class ItemHigherJump : MonoBehaviour
{
	public float multiplier = 1f;
	
	private void Start()
	{
		GameObject player = GameObject.Find("CapsulePlayer");
		if (player)
		{
			player.SendMessage("PlayerHigherJump", multiplier);
		}
	}
}
