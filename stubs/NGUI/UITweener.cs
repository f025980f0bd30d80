// Stand-in for NGUI's UITweener, the base of the tweens. While enabled it plays its factor from 0 (its start,
// the from values) towards 1 (its end, the to values), or back, over duration seconds: real seconds
// (Time.realtimeSinceStartup, so it runs while the game is paused) when ignoreTimeScale, else scaled ones
// (Time.deltaTime). On reaching the end it calls onFinished, sends callWhenFinished to eventReceiver, and
// disables itself. Tweens move in Update and finish in LateUpdate, so tweens started together all reach their
// end before any of them reports it.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	/// <summary>How the factor is eased before it reaches OnUpdate.</summary>
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
	}

	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public OnFinished onFinished;
	public GameObject eventReceiver;
	public string callWhenFinished;

	// Within this of its end a tween counts as there, so float sums of frame times cost no extra frame.
	const float EndTolerance = 1e-4f;

	float m_factor;
	bool m_forward = true;
	float m_lastRealtime;
	bool m_reachedEnd;

	void OnEnable()
	{
		m_lastRealtime = Time.realtimeSinceStartup;
		m_reachedEnd = false;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		float delta = ignoreTimeScale ? now - m_lastRealtime : Time.deltaTime;
		m_lastRealtime = now;

		// A tween of no duration ends at once.
		float step = duration > 0f ? delta / duration : 1f;
		float factor = m_factor + (m_forward ? step : -step);
		if (m_forward ? factor > 1f - EndTolerance : factor < EndTolerance)
		{
			m_reachedEnd = true;
			Sample(m_forward ? 1f : 0f, true);
		}
		else
		{
			Sample(factor, false);
		}
	}

	void LateUpdate()
	{
		// Only a tween still at the end it reached this frame finishes (a receiver of another may have turned it).
		if (!m_reachedEnd || m_factor != (m_forward ? 1f : 0f))
			return;
		m_reachedEnd = false;

		bool forward = m_forward;
		if (onFinished != null)
			onFinished(this);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);

		// It stops at the end it reached, unless a receiver turned it around or moved it.
		if (m_forward == forward && m_factor == (forward ? 1f : 0f))
			enabled = false;
	}

	/// <summary>Sets the factor (clamped to 0..1) and applies it, eased by method, through OnUpdate.</summary>
	public void Sample(float factor, bool isFinished)
	{
		m_factor = Mathf.Clamp01(factor);
		float eased = m_factor;
		if (method == Method.EaseIn)
			eased = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - m_factor));
		else if (method == Method.EaseOut)
			eased = Mathf.Sin(0.5f * Mathf.PI * m_factor);
		OnUpdate(eased, isFinished);
	}

	/// <summary>
	/// Turns the direction of play and enables the tween. At its start (factor 0) it is set to play forward,
	/// since there is nothing to play back.
	/// </summary>
	public void Toggle()
	{
		m_forward = m_factor > 0f ? !m_forward : true;
		enabled = true;
	}

	/// <summary>Puts the tween back at its start (factor 0) and applies it; the direction is kept.</summary>
	public void Reset()
	{
		m_reachedEnd = false;
		Sample(0f, false);
	}

	/// <summary>Applies a factor (0 start, 1 end, already eased) to what the tween moves.</summary>
	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>
	/// The tween of that kind on the object, added when it has none, set to play forward from its start over
	/// duration seconds, and enabled.
	/// </summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
			comp = go.AddComponent<T>();
		UITweener tween = comp;
		tween.duration = duration;
		tween.m_factor = 0f;
		tween.m_forward = true;
		tween.m_reachedEnd = false;
		tween.enabled = true;
		return comp;
	}
}
