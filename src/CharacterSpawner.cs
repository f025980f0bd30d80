/*
 * At Start, moves the object named CapsulePlayer to this spawner's x, and its y plus offsetY,
 * keeping the player's own z.
 */
using UnityEngine;

[AddComponentMenu("qualaza/CharacterSpawner")]
public class CharacterSpawner : MonoBehaviour
{
    private Transform player;
    public float offsetY = 1.5f;

    void Start()
    {
        player = GameObject.Find("CapsulePlayer").transform;
        JumpTo();
    }

    void JumpTo()
    {
        // For example, a spawner at (10, 2, 5) with the default offset of 1.5 puts the player at
        // (10, 3.5, player z).
        player.position = new Vector3(
            transform.position.x,
            transform.position.y + offsetY,
            player.position.z
            );
    }
}
