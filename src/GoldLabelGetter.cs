/*
 * Shows the coin count on the attached UILabel, refreshed on every OnCoinsChanged and unsubscribed
 * on destroy so the static event holds no dead handler.
 */
using UnityEngine;

public class GoldLabelGetter : MonoBehaviour
{
	private UILabel m_label;
	// Use this for initialization
	void Start ()
	{
		m_label = gameObject.GetComponent<UILabel>();

		ConsumablesCache.OnCoinsChanged+=CoinsChanged;
		CoinsChanged();
	}

	private void CoinsChanged()
	{
		m_label.text = StringHelper.FormatValue(ConsumablesCache.Coins);
	}

	void OnDestroy()
	{
		ConsumablesCache.OnCoinsChanged -= CoinsChanged;
	}
}
