/*
 * Each frame, turns this object by AngleX, AngleY and AngleZ degrees per second, about world or
 * local axes as Rotation selects. The angles are copied once in Awake, so changing them later has
 * no effect.
 */
using UnityEngine;

[AddComponentMenu("qualaza/WoolRotator")]
public class WoolRotator : MonoBehaviour 
{
	public enum RotationSpace
	{
		Local,
		World
	}

	public RotationSpace Rotation=RotationSpace.World;
	public float AngleX;
	public float AngleY;
	public float AngleZ;

	void Awake()
	{
		m_rotation = new Vector3(AngleX, AngleY, AngleZ);
	}

	private Vector3 m_rotation;

	// Update is called once per frame
	void Update ()
	{
		transform.Rotate(m_rotation * Time.deltaTime, Rotation == RotationSpace.World ? Space.World : Space.Self);
	}
}
