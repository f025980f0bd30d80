// Stand-in for NGUI's UIButtonSound: plays its clip where the button is when it is clicked, while enabled.
using UnityEngine;

public class UIButtonSound : MonoBehaviour
{
	public AudioClip audioClip;

	void OnClick()
	{
		// Messages reach disabled components too; a disabled button sound stays silent.
		if (enabled && audioClip != null)
			AudioSource.PlayClipAtPoint(audioClip, transform.position);
	}
}
