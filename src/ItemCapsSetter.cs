/*
 * Tags the caps-attracting sphere collider with ItemTag and keeps it enabled only while the named
 * animation plays on the player's animation.
 */
using UnityEngine;

public class ItemCapsSetter : MonoBehaviour
{
	public string AnimName;
	public string ItemTag;
	
	private Animation m_playerAnim;
	private SphereCollider m_capsCollider;
	
	private void Start()
	{
		m_playerAnim = GameObject.Find("anim_01").GetComponent<Animation>();
		m_capsCollider = GameObject.Find("ItemCaps").GetComponent<SphereCollider>();
		m_capsCollider.gameObject.tag = ItemTag;
	}
	
	private void Update()
	{
		//trigger caps attract only when true is the animation played
		if (m_playerAnim.IsPlaying(AnimName))
		{
			m_capsCollider.enabled = true;
		}
		else if (m_capsCollider.enabled)
		{
			m_capsCollider.enabled = false;
		}
	}
}
