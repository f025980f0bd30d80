/*
 * Records a finished level and pays its reward when the results panel is enabled. Awake builds the
 * key "e<chapter>p<level>" from LevelHelper and finds the wool, coin and FPS components by name.
 * OnEnable marks the level completed, stores its wool count, adds that wool to the global total,
 * fills the sheep and gold labels, and sends analytics.
 */
using UnityEngine;

public class LevelCompleted : MonoBehaviour
{

    public static readonly string WoolPrefix = "LevelWool-";
    public static readonly string CompletedPrefix = "LevelCompleted-";

    private WoolManager m_woolMgr;
    private CoinsManager m_coinMgr;
    private string LevelPrefsKey;
    private FpsScript m_fps;

    void Awake()
    {
        LevelPrefsKey =
            string.Format("e{0}p{1}",
                LevelHelper.GetChapter(),
                LevelHelper.GetLevel());

        GameObject goWool = GameObject.Find("WoolManager");
        if (null == goWool)
        {
            Debug.LogError("WoolManager not found");
        }

        this.m_woolMgr = goWool.GetComponent<WoolManager>();

        GameObject goCoins = GameObject.Find("CoinsManager");
        if (null == goCoins)
        {
            Debug.LogError("CoinsManager not found");
        }

        GameObject goFps = GameObject.Find("_Shared/GUI Text Fps");
        if (null == goFps)
        {
            Debug.LogError("FpsScript not found");
        }

        this.m_fps = goFps.GetComponent<FpsScript>();

        this.m_coinMgr = goCoins.GetComponent<CoinsManager>();
    }

    void OnEnable()
    {
        // Resets the time scale to normal speed when the panel appears.
        Time.timeScale = 1.0f;

        // Must be read before the completed flag is written below; otherwise every completion
        // would count as a repeat.
        bool firstTime = PlayerPrefs.GetInt(CompletedPrefix + LevelPrefsKey, 0) == 0;

        PlayerPrefs.SetInt(CompletedPrefix + this.LevelPrefsKey, 1);

        AnalyticsWrapper.SendEvent("Stats", "LevelComplete", Application.loadedLevelName);

        // Overwrites the stored wool count on every completion, even when it is lower.
        PlayerPrefs.SetInt(WoolPrefix + this.LevelPrefsKey, this.m_woolMgr.WoolCollected);

        AnalyticsWrapper.SendEvent("Stats", "Sheeps", Application.loadedLevelName, this.m_woolMgr.WoolCollected);

        ConsumablesCache.Wool += this.m_woolMgr.WoolCollected;
        GameObject go = transform.FindChild("Label Sheeps").gameObject;
        UILabel lab = go.GetComponent<UILabel>();
        lab.text =
            this.m_woolMgr.WoolCollected.ToString() +
            "/" +
            this.m_woolMgr.WoolInLevel.ToString();

        // Hard mode pays 12 per wool and normal mode 10, and repeat completions divide by 3 with
        // integer division. For example, 7 wool on a normal-mode repeat gives 70 / 3 = 23.
        int factor = PrefsCache.HardMode ? 12 : 10;
        int div = firstTime ? 1 : 3;
        int bonusCoins = (this.m_woolMgr.WoolCollected * factor) / div;

        int totalCoins = this.m_coinMgr.CoinsAll + bonusCoins;

        AnalyticsWrapper.SendEvent("Stats", "Gold", Application.loadedLevelName, bonusCoins);

        GameObject go2 = transform.FindChild("Label Gold").gameObject;
        UILabel lab2 = go2.GetComponent<UILabel>();
        lab2.text = StringHelper.FormatValue(totalCoins);

        // Coins is assigned, not incremented, so the stored total becomes CoinsAll plus the bonus.
        ConsumablesCache.Coins = totalCoins;

        AnalyticsWrapper.SendEvent("Stats", "FPS", Application.loadedLevelName, (long)m_fps.GetAverageFPS());
        AnalyticsWrapper.DispatchEvents();

    }
}
