/*
 * Tween that lerps the sibling UIPanelAlpha's alpha from from to to. Begin starts from the panel's
 * current alpha, and a duration of zero or less applies the target at once and disables the tween.
 */
using UnityEngine;
[RequireComponent(typeof(UIPanelAlpha))]
public class TweenPanelAlpha : UITweener
{
	public float from = 1.0f;
	public float to = 1.0f;
	
	private UIPanelAlpha m_panel;

	void Awake()
	{
		m_panel = GetComponent<UIPanelAlpha>();
	}

	/// <summary>
	/// Proxies the panel, which Awake must have cached before any read or write.
	/// </summary>
	public float alpha { get { return m_panel.alpha; } set { m_panel.alpha = value; } }

	/// <summary>
	/// Tween the value.
	/// </summary>
	
	protected override void OnUpdate (float factor, bool isFinished)
	{
		alpha = Mathf.Lerp(from, to, factor);
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>
	
	static public TweenPanelAlpha Begin (GameObject go, float duration, float alpha)
	{
		Debug.Log("begin");
		TweenPanelAlpha comp = UITweener.Begin<TweenPanelAlpha>(go, duration);
		// Starts from whatever alpha the panel has now, so the fade continues from its present
		// state.
		comp.from = comp.alpha;
		comp.to = alpha;

		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
