/*
 * Fills the label on the same object with the device name, screen DPI, physical height and
 * graphics details.
 */
using UnityEngine;

public class DPIInfo : MonoBehaviour 
{
	private void Awake() 
	{
		UILabel label = gameObject.GetComponent<UILabel>();
		float x = 0f;
		float y = 0f;
		float h = 0f;
		
		// Off Android all three values stay zero; on Android the height is pixels over vertical
		// DPI, so 1920 pixels at 480 dpi gives 4 inches.
		if (Application.platform == RuntimePlatform.Android)
		{
			// Calculate the physical screen height by using xdpi or ydpi
			h = DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.YDPI;
			x = DisplayMetricsAndroid.XDPI;
			y = DisplayMetricsAndroid.YDPI;
		}
		
		int shader = SystemInfo.graphicsShaderLevel;
		string gpu = SystemInfo.graphicsDeviceName;
		string gpuVendor = SystemInfo.graphicsDeviceVendor;
		string gpuApi = SystemInfo.graphicsDeviceVersion;
		string device = SystemInfo.deviceName;
		
		label.text = "device: " + device
			+ "\ndpiY: " + y + " dpiX: " + x + " h:" + h
			+ "\ngpu vendor: " + gpuVendor + "\ngpu: " + gpu + "\napi: " + gpuApi
			+ "\nshader: " + shader;
	}
}
