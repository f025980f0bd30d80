/// <summary>
/// Nothing in the game fades the camera, so pausing is always allowed.
/// </summary>
public class CameraFadeoutAdapter {

	public static bool AllowPause = true;
}
