// Stand-in for the DisplayMetricsAndroid plug-in script (the device's Android display metrics):
// the height is the stand-in Screen's, the dots per inch a density the host may set.
using UnityEngine;

public static class DisplayMetricsAndroid
{
	/// <summary>Host hook: the display's dots per inch on both axes (160 is Android's baseline density).</summary>
	public static float Density = 160f;

	public static float XDPI
	{
		get { return Density; }
	}

	public static float YDPI
	{
		get { return Density; }
	}

	public static int HeightPixels
	{
		get { return Screen.height; }
	}
}
