/*
 * Shows Fire once for 1.5 seconds, starting at a random delay between MinTime and MaxTime after
 * Awake, and stops for good when the object becomes invisible or the burst ends.
 */
using UnityEngine;

public class MonsterDragonZianie : MonoBehaviour
{
    public GameObject Fire;
    public float MinTime;
    public float MaxTime = 3.0f;

    float m_timerStart;
    float m_timerEnd;
    bool visible = true;

    void Awake()
    {
        if (Fire == null)
        {
            Debug.LogError(name + ": Fire is null"); 
        }

        Fire.SetActiveRecursively(false);
        // For example, with Awake at 10 s and a 2 s delay, the fire turns on at 12 s and off at
        // 13.5 s.
        m_timerStart = Time.time + Random.Range(MinTime, MaxTime);
        m_timerEnd = m_timerStart + 1.5f;

    }


    void OnBecameInvisible()
    {
        visible = false;
    }

    void Update()
    {
        // visible is never set back to true, so after going off-screen or ending the burst, Update
        // does nothing.
        if (!visible)
        {
            return;
        }
        if (Time.time >= m_timerEnd)
        {
            Fire.SetActiveRecursively(false);
            visible = false;
            return;
        }

        if (Time.time >= m_timerStart)
        {
            // Pushed to MaxValue so the fire is switched on only once.
            m_timerStart = float.MaxValue;
            Fire.SetActiveRecursively(true);
        }

    }
}
