/*
 * Sends one configurable analytics event at the lifecycle moment or click chosen by SendMode. Each
 * handler checks the mode, so only the matching one sends.
 */
using UnityEngine;

internal class AnalyticsEventSender : MonoBehaviour
{
	public string EventCategory = string.Empty;
	public string EventAction = string.Empty;
	public string EventLabel = string.Empty;
	public long EventValue;

	public ESendMode SendMode;
	public enum ESendMode
	{
		OnAwake,
		OnEnabled,
		OnStart,
		OnClicked,
	}

	void Awake()
	{
		if (SendMode == ESendMode.OnAwake)
		{
			SendEvent();
		}
	}

	void OnEnable()
	{
		if (SendMode == ESendMode.OnEnabled)
		{
			SendEvent();
		}
	}

	void Start()
	{
		if (SendMode == ESendMode.OnStart)
		{
			SendEvent();
		}
	}

	void OnClick()
	{
		if (SendMode == ESendMode.OnClicked)
		{
			SendEvent();
		}
	}

	void SendEvent()
	{
		// A label of exactly "this" is replaced by the game object's name, so one setup reports
		// which object sent it.
		AnalyticsWrapper.SendEvent(EventCategory, EventAction, EventLabel == "this" ? name : EventLabel, EventValue);
	}
}
