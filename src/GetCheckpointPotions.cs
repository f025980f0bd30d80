/*
 * Shows the checkpoint-potion count on the attached UILabel, refreshed on every OnPotsChanged and
 * unsubscribed on destroy so the static event holds no dead handler.
 */
using UnityEngine;

public class GetCheckpointPotions : MonoBehaviour
{
	private UILabel m_label;
	// Use this for initialization
	void Start ()
	{
		m_label = gameObject.GetComponent<UILabel>();
		
		ConsumablesCache.OnPotsChanged+=PotsChanged;
		PotsChanged();
	}
	
	private void PotsChanged()
	{
		m_label.text = StringHelper.FormatValue(ConsumablesCache.Pots);
	}

	void OnDestroy()
	{
		ConsumablesCache.OnPotsChanged -= PotsChanged;
	}
}
