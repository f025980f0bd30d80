/*
 * Plays a random one of this object's AudioSources at two frame windows in each loop of the
 * player's "run" animation. The left and right flags let each window fire only once until the time
 * moves past it.
 */
using UnityEngine;

public class StepPlayer : MonoBehaviour
{
	private Animation m_playerAnim;

	private bool left = false;
	private bool right = false;
	private AudioSource[] asrc;

	void Awake()
	{
		GameObject playerAnimGo = GameObject.Find("CapsulePlayer/anim_01");
		m_playerAnim = playerAnimGo.GetComponent<Animation> ();
		asrc = GetComponents<AudioSource>();
	}

	// Update is called once per frame
	void Update ()
	{
		// Wraps the time into one loop and converts it to frames; at 30 fps, 0.16 s gives frame
		// 4.8, inside the left window.
		float time = Mathf.Repeat(m_playerAnim["run"].time, m_playerAnim["run"].length) * m_playerAnim["run"].clip.frameRate;
		bool playsound = false;
		if (time > 4.5f && time < 5.5f && !left)
		{
			left = true;
			playsound = true;
		}
		else if (time > 5.5f)
		{
			left = false;
		}

		if (time > 13.5f && time < 14.5f && !right)
		{
			right = true;
			playsound = true;
		}
		else if (time > 15.5f)
		{
			right = false;
		}

		if (playsound)
		{
			if (left || right)
			{
				asrc[Random.Range(0 ,asrc.Length)].Play();
			}
		}
	}
}
