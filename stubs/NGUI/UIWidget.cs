// Stand-in for NGUI's UIWidget: the base of labels and sprites, keeping their colour; nothing is drawn.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	/// <summary>The point of a widget that its position stands for.</summary>
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	public Color color = Color.white;
}
