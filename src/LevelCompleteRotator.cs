using UnityEngine;

/// <summary>
/// Rotates by real time, so it keeps turning while timeScale is zero.
/// </summary>
public class LevelCompleteRotator : MonoBehaviour
{
    private Vector3 m_rotation;
    public float AngleX;
    public float AngleY;
    public float AngleZ;

    /// <summary>
    /// Set on enable, so the first frame after the object appears turns by that frame's time only.
    /// </summary>
    private float m_timeAtLastFrame = 0.0f;
    private float m_timeAtCurrentFrame = 0.0f;
    private float m_deltaTime = 0.0f;

    void Awake()
    {
        m_rotation = new Vector3(AngleX, AngleY, AngleZ);
    }

    void OnEnable()
    {
        m_timeAtLastFrame = Time.realtimeSinceStartup;
    }

    void Update()
    {
        m_timeAtCurrentFrame = Time.realtimeSinceStartup;
        m_deltaTime = m_timeAtCurrentFrame - m_timeAtLastFrame;
        m_timeAtLastFrame = m_timeAtCurrentFrame;

        transform.Rotate(m_rotation * m_deltaTime, Space.Self);
    }
}
