// Stand-in for NGUI's UIPanelAlpha: one alpha for a whole panel, multiplied into the colour alpha of every
// widget on its object and below.
using System.Collections.Generic;
using UnityEngine;

public class UIPanelAlpha : MonoBehaviour
{
	float m_alpha = 1f;

	// Each widget's own alpha, taken when the panel first sets it.
	Dictionary<UIWidget, float> m_ownAlpha = new Dictionary<UIWidget, float>(ReferenceEqualityComparer.Instance);

	/// <summary>0..1; setting it sets each widget's colour alpha to its own alpha times this at once.</summary>
	public float alpha
	{
		get { return m_alpha; }
		set
		{
			m_alpha = Mathf.Clamp01(value);
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true))
			{
				float own;
				if (!m_ownAlpha.TryGetValue(w, out own))
				{
					own = w.color.a;
					m_ownAlpha[w] = own;
				}
				Color c = w.color;
				c.a = own * m_alpha;
				w.color = c;
			}
		}
	}

	internal override void OnCloned()
	{
		m_ownAlpha = new Dictionary<UIWidget, float>(ReferenceEqualityComparer.Instance);
	}
}
