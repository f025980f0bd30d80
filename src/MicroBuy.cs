/*
 * On click, starts a purchase of ItemFullId, but only once MicroInit has reported billing as
 * supported.
 */
using UnityEngine;

public class MicroBuy : MonoBehaviour
{
	public string ItemId;
	/// <summary>
	/// Filled in by MicroInit.Awake as the bundle namespace followed by ItemId.
	/// </summary>
	[HideInInspector]
	public string ItemFullId=string.Empty;
	void OnClick()
	{
		if (MicroInit.MicroOn)
		{
			Debug.Log("dupa buy");
			GoogleIAB.purchaseProduct( ItemFullId);
		}
	}
}
