/*
 * Formats numbers with an apostrophe as the thousands separator.
 */
using UnityEngine;

public class StringHelper : MonoBehaviour
{
	public static string FormatValue(float val)
	{
		return string.Format("{0:#,0}", val).Replace(',', '\'');
	}
	
	public static string FormatValue(int val)
	{
		string str = val.ToString();
		int start = val < 0 ? 1 : 0;
		// Inserts a mark every three digits from the right and stops before a minus sign. For
		// example, -1234567 becomes "-1'234'567", and 100 is left unchanged.
		for (int i = str.Length - 3; i > start; i -= 3)
		{
			str = str.Insert(i,"'");
		}
		return str;
	}
}
