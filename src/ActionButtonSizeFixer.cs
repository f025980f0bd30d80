/*
 * Scales and places the four on-screen action buttons for the screen's physical size. Awake
 * collects the buttons and rescales each one by the screen height in inches. Start then rewrites
 * each button's UIAnchor offset from its new scale, against an 800-unit reference height, so it
 * needs m_buttons already filled by Awake.
 */
using UnityEngine;

public class ActionButtonSizeFixer : MonoBehaviour
{
    public static readonly string EmuDpiPrefsKey = "EmulatedDpi";
    public static readonly string EmuScrHCmPrefsKey = "EmulatedScreenHCm";
	
    public GameObject ButJump;
    public GameObject ButAttack;
    public GameObject ButTumble;
    public GameObject ButPause;

    /// <summary>
    /// Order is attack, jump, tumble, pause, and both passes walk this array.
    /// </summary>
    private GameObject[] m_buttons;
    private float m_dpi = -1f;
    private float m_screenHeightInch = -1f;
    private float m_screenDeltaInch = -1f;

    protected void Awake()
    {
		
        m_buttons = new GameObject[4];
        m_buttons[0] = ButAttack;
        m_buttons[1] = ButJump;
        m_buttons[2] = ButTumble;
        m_buttons[3] = ButPause;
		
        m_dpi = DisplayMetricsAndroid.YDPI;
		
        m_screenHeightInch = DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.YDPI;
        // Extra inches to size against: a 4-inch-tall screen gets 0, a 2-inch one gets (0.5*4 - 1)
        // * 0.6 = 0.6, and taller screens go negative.
        m_screenDeltaInch = (4.0f / m_screenHeightInch - 1.0f) * 0.6f;
		
        float screenHeightPx = m_screenHeightInch * m_dpi;
        float screenDeltaPx = (m_screenHeightInch + m_screenDeltaInch) * m_dpi;
        foreach (GameObject btn in m_buttons)
        {
            float locScaleX = btn.transform.localScale.x;
            float locScaleY = btn.transform.localScale.y;
			
            float coefX = locScaleX / screenHeightPx;
            float coefY = locScaleY / screenHeightPx;
			
            // The dpi cancels, so each scale is multiplied by (height + delta) / height: 1.3 on a
            // 2-inch screen, unchanged on 4 inches.
            float px = coefX * screenDeltaPx;
            float py = coefY * screenDeltaPx;
			
            btn.transform.localScale = new Vector3(px, py, btn.transform.localScale.z);
        }
    }

    protected void Start()
    {

        float baseHeight = 800.0f;
        float ratio = ((float) Screen.width) / Screen.height;
        float baseWidth = baseHeight * ratio;

        foreach (GameObject btn in m_buttons)
        {
			
            UIAnchor ancScript = btn.GetComponent<UIAnchor>();
            // A missing anchor ends the whole pass, so later buttons keep their offsets.
            if (ancScript == null)
            {
                Debug.LogError("anchor is null");
                return;
            }
			
            // calculate local size for rescale.
            float dirX = ancScript.relativeOffset.x >= 0 ? 1.0f : -1.0f;
            float dirY = ancScript.relativeOffset.y >= 0 ? 1.0f : -1.0f;
			
            float relX = ancScript.transform.localScale.x / 1.8f * dirX;
            float relY = ancScript.transform.localScale.y / 1.8f * dirY;
			
            // An existing offset magnitude of 0.2 gives one button step and 0.3 gives two, with
            // the original sign kept.
            float offX = (10.0f * Mathf.Abs(ancScript.relativeOffset.x) - 1.0f) * dirX;
            float offY = (10.0f * Mathf.Abs(ancScript.relativeOffset.y) - 1.0f) * dirY;
			
            float BtnWidth = ancScript.transform.localScale.x * 1.05f;
            float BtnHeight = ancScript.transform.localScale.y * 1.05f;
			
            // Converts back to a fraction of the reference size, whose width follows the current
            // aspect ratio.
            ancScript.relativeOffset.x = (relX + offX * BtnWidth) / baseWidth;
            ancScript.relativeOffset.y = (relY + offY * BtnHeight) / baseHeight;
        }
		
        return;
    }
}
