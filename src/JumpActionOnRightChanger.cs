/*
 * Toggle button for the JumpActionOnRight preference. Each click flips the stored flag, and
 * ApplySetting shows the matching left or right indicator and aims the UIButton's tween at it;
 * OnEnable reapplies the stored value.
 */
using UnityEngine;

public class JumpActionOnRightChanger : MonoBehaviour
{

    public GameObject left;
    public GameObject right;
    
    private UIButton m_buttonColor;

    // Use this for initialization
    void Awake()
    {
        m_buttonColor = gameObject.GetComponent<UIButton>();

        if (left == null || right == null)
        {
            Debug.LogError("left or right is null");
        }
    }

    void OnEnable()
    {
        ApplySetting();
    }

    void ApplySetting()
    {
        bool on = PlayerPrefs.GetInt(JumpActionOnRight.PrefsKey, 1) == 1;

        left.SetActiveRecursively(!on);
        right.SetActiveRecursively(on);
        m_buttonColor.tweenTarget = on ? right : left;
    }

    void OnClick()
    {
        bool on = PlayerPrefs.GetInt(JumpActionOnRight.PrefsKey, 1) == 1;
        // Only the preference changes here; the button layout changes when JumpActionOnRight next
        // starts.
        PlayerPrefs.SetInt(JumpActionOnRight.PrefsKey, on ? 0 : 1);

        ApplySetting();
    }
}
