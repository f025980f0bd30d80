/*
 * Reports a "Menu - " screen view named after this object each time it is enabled, putting the
 * send off until the next Update.
 */
using UnityEngine;

internal class AnalyticsMenuScreenSender : MonoBehaviour
{
    private static readonly string menuPrefix = "Menu - ";

    private bool m_send;

    void OnEnable()
    {
        m_send = true;
    }

    void Update()
    {
        if (m_send)
        {
            AnalyticsWrapper.SendView(menuPrefix + name);
            m_send = false;
        }
    }
}
