/*
 * Shows the wool count on the attached UILabel, refreshed on every OnWoolChanged and unsubscribed
 * on destroy so the static event holds no dead handler.
 */
using UnityEngine;

public class WoolLabelGetter : MonoBehaviour
{
	private UILabel m_label;
	// Use this for initialization
	void Start ()
	{
		m_label = gameObject.GetComponent<UILabel>();
		
		ConsumablesCache.OnWoolChanged += WoolChanged;
		WoolChanged();
	}

	private void WoolChanged()
	{
		m_label.text = StringHelper.FormatValue(ConsumablesCache.Wool);
		
	}

	void OnDestroy()
	{
		ConsumablesCache.OnWoolChanged -= WoolChanged;
	}
}
