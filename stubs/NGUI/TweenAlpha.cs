// Stand-in for NGUI's TweenAlpha: tweens the alpha of the UIPanelAlpha on its object, or, when there is none,
// the colour alpha of every widget on its object and below.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	/// <summary>The panel's alpha, or the first widget's colour alpha (1 with no widget).</summary>
	public float alpha
	{
		get
		{
			UIPanelAlpha panel = GetComponent<UIPanelAlpha>();
			if (panel != null)
				return panel.alpha;
			UIWidget[] widgets = GetComponentsInChildren<UIWidget>(true);
			return widgets.Length > 0 ? widgets[0].color.a : 1f;
		}
		set
		{
			UIPanelAlpha panel = GetComponent<UIPanelAlpha>();
			if (panel != null)
			{
				panel.alpha = value;
				return;
			}
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true))
			{
				Color c = w.color;
				c.a = value;
				w.color = c;
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		alpha = Mathf.Lerp(from, to, factor);
	}
}
