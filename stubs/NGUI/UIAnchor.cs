// Stand-in for NGUI's UIAnchor: keeps its object at a side or corner of the screen, moved from there by a
// part of the screen's size. There is no camera to map through, so the parent's local space is taken as the
// screen in pixels (Screen.width x Screen.height), centred on the parent's origin, y up, as under NGUI's UI
// camera.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}

	public Side side = Side.Center;

	/// <summary>Offset from the side's point in parts of the screen's width (x) and height (y).</summary>
	public Vector2 relativeOffset = Vector2.zero;

	void Update()
	{
		float w = Screen.width;
		float h = Screen.height;
		float x = 0f;
		float y = 0f;

		if (side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft)
			x = -0.5f * w;
		else if (side == Side.BottomRight || side == Side.Right || side == Side.TopRight)
			x = 0.5f * w;

		if (side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight)
			y = -0.5f * h;
		else if (side == Side.TopLeft || side == Side.Top || side == Side.TopRight)
			y = 0.5f * h;

		x += relativeOffset.x * w;
		y += relativeOffset.y * h;

		Vector3 p = transform.localPosition;
		if (p.x != x || p.y != y)
			transform.localPosition = new Vector3(x, y, p.z);
	}
}
