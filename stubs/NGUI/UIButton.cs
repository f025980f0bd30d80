// Stand-in for NGUI's UIButton: names the object whose colour the button would tint when pressed; nothing is drawn.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public GameObject tweenTarget;
}
