/*
 * Arranges the touch buttons from a PlayerPrefs flag that defaults to on. Awake reads the flag and
 * shifts Attack or Tumble when the other button is inactive. Start, which runs after every Awake,
 * mirrors Jump, Tumble and Attack horizontally and swaps their anchor sides when the flag is on.
 */
using UnityEngine;

public class JumpActionOnRight : MonoBehaviour {

    public static readonly string PrefsKey = "JumpActionOnRight";
    public UIAnchor ButJump;
    public UIAnchor ButAttack;
    public UIAnchor ButTumble;
    public UIAnchor ButPause;

    private bool m_on;
    

    void Awake()
    {
        if (ButJump == null)
        {
            Debug.LogError(this.name + ": Button Jump is null");
        }

        if (ButTumble == null)
        {
            Debug.LogError(this.name + ": Button Tumble is null");
        }

        if (ButAttack == null)
        {
            Debug.LogError(this.name + ": Button Attack is null");
        }

        // A missing key counts as on; only a stored 1 means on, and any other value means off.
        m_on = PlayerPrefs.GetInt(PrefsKey, 1) == 1;

        if (!ButTumble.gameObject.active)
        {
            // With Tumble absent, Attack takes a fixed horizontal offset.
            ButAttack.relativeOffset.x = -0.11f;
        }

        if (!ButAttack.gameObject.active)
        {
            ButTumble.relativeOffset.y = 0.11f;
        }
    }

    [ExecuteInEditMode]
    void Start()
    {
        if (m_on)
        {
            // Negating x mirrors the offset to the opposite edge; for example, 0.1 from the left
            // becomes -0.1 from the right.
            ButJump.relativeOffset.x = -ButJump.relativeOffset.x;
            ButJump.side = UIAnchor.Side.BottomRight;

            ButTumble.relativeOffset.x = -ButTumble.relativeOffset.x;
            ButTumble.side = UIAnchor.Side.BottomLeft;

            ButAttack.relativeOffset.x = -ButAttack.relativeOffset.x;
            ButAttack.side = UIAnchor.Side.BottomLeft;
        }
    }
}
