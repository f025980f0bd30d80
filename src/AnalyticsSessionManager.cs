/*
 * Starts analytics once per run. The first instance initialises tracking, reports the stored
 * language, button side and difficulty, and survives scene loads. Later copies destroy themselves.
 * On quit it calls dispatch and closes the tracker.
 */
using UnityEngine;

public class AnalyticsSessionManager : MonoBehaviour
{
    public string TrackingId = "UA-XXXXXX-1";

    private static bool m_exists = false;

    void Awake()
    {
        // m_exists is static, so it stays true across scene loads and shows that a surviving
        // instance already exists.
        if (!m_exists)
        {
            AnalyticsWrapper.InitGA(TrackingId);

            AnalyticsWrapper.SendEvent("Stats", "LanguageLoaded", PlayerPrefs.GetString(LanguageChanger.PrefsKey, "eng"));
            AnalyticsLeftRightSender.SendCurrent("Loaded");
            AnalyticsDifficultySender.SendCurrent("Loaded");

            // nie do z sceny do sceny wieksza zmiana
            DontDestroyOnLoad(gameObject);

            m_exists = true;
        }
        else
        {
            // zostalo jeden od poprzedniej sceny, nie startademy jeszcze raz
            Destroy(gameObject);
        }
    }

    void DoTests()
    {
        AnalyticsWrapper.SendTiming("Timer Category", 8421, "Test timer name", "test timer label");
    }

    void OnApplicationQuit()
    {
        AnalyticsWrapper.DispatchEvents();
        AnalyticsWrapper.CloseGA();
    }
}
