/*
 * At Start, finds the bone by object name, optionally copies its position and rotation, then
 * parents this object to it so it follows the bone.
 */
using UnityEngine;

public class AttachToBone : MonoBehaviour
{
	public string bone_Name;
	private Transform transBone;
	
    public bool setPos = true;
    public bool setRot = true;
	
	void Start()
	{
		transBone = GameObject.Find(bone_Name).transform;
        if(setPos) transform.position = transBone.position;
        if(setRot) transform.rotation = transBone.rotation;
		transform.parent = transBone;
	}
}
