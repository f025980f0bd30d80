/*
 * After all Update calls each frame, forces the world rotation back to identity.
 */
using UnityEngine;

public class RotationResetter : MonoBehaviour
{

	void LateUpdate ()
	{
		transform.rotation = Quaternion.identity;
		
	}
}
