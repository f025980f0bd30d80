/*
 * Grants 10 potions and 3000 coins once, tracked by a PlayerPrefs flag, and hides its whole root
 * on later runs. While it is shown, quitting and MenuHwBack are blocked; disabling it restores
 * both and sets the flag.
 */
using UnityEngine;

public class Reward : MonoBehaviour
{
	private bool m_rewardOnce = true;
	private string PrefsKey = "buyreward";
	// Use this for initialization
	void Start ()
	{
		QuitPanel.AllowQuit=false;
		if (PlayerPrefs.GetInt(PrefsKey,0)==1)
		{
			transform.root.gameObject.SetActiveRecursively(false);
		}
		else
		{
			MenuHwBack.On = false;
			if (m_rewardOnce)
			{
				ConsumablesCache.Pots +=10;
				ConsumablesCache.Coins +=3000;
				m_rewardOnce = false;
			}
		}
	}

	void OnDisable()
	{
		MenuHwBack.On = true;
		PlayerPrefs.SetInt(PrefsKey,1);
		QuitPanel.AllowQuit=true;
	}
}
