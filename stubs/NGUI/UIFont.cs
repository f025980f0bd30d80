// Stand-in for NGUI's UIFont: measures printed text by a fixed rule (every character half a line wide,
// every line 1 high, in units of the font's size); nothing is drawn.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	/// <summary>How emoticon symbols are printed; the game prints none.</summary>
	public enum SymbolStyle
	{
		None,
	}

	const float CharacterWidth = 0.5f;
	const float LineHeight = 1f;

	/// <summary>
	/// Width: the longest line's character count times half a line; height: the line count (lines split
	/// at '\n'). Empty or null text measures zero. Colour codes are not parsed (encoding), as the game
	/// always passes false.
	/// </summary>
	public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
	{
		if (string.IsNullOrEmpty(text))
			return Vector2.zero;

		string[] lines = text.Split('\n');
		int longest = 0;
		foreach (string line in lines)
		{
			int length = line.TrimEnd('\r').Length;
			if (length > longest)
				longest = length;
		}
		return new Vector2(longest * CharacterWidth, lines.Length * LineHeight);
	}
}
