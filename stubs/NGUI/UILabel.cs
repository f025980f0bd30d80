// Stand-in for NGUI's UILabel: keeps text, font and colour, and measures its text with its font; nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	public UIFont font;
	public string text = "";

	/// <summary>
	/// The size of the printed text in units of the font's size (a line is 1 high), as the font measures
	/// it; (1, 1) when the label has no font. Times the label's local scale it gives the size in its
	/// parent's units.
	/// </summary>
	public Vector2 relativeSize
	{
		get { return font != null ? font.CalculatePrintedSize(text, false, UIFont.SymbolStyle.None) : Vector2.one; }
	}
}
