// Stand-in for NGUI's NGUIMath: the one helper the game calls, from atlas pixels to texture coordinates.
using UnityEngine;

public static class NGUIMath
{
	/// <summary>
	/// A rectangle in pixels, counted from the texture's top-left corner, as 0..1 texture coordinates counted
	/// from the bottom-left: x=64 on a 256-wide texture becomes 0.25, and a rectangle at the top of the
	/// texture ends at v = 1. A zero size leaves the rectangle as it is.
	/// </summary>
	public static Rect ConvertToTexCoords(Rect rect, int width, int height)
	{
		if (width == 0 || height == 0)
			return rect;
		return new Rect(rect.x / width, 1f - (rect.y + rect.height) / height, rect.width / width, rect.height / height);
	}
}
