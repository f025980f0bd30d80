/*
 * Toggles the difficulty stored in PlayerPrefs (1 is hard, 0 or missing is casual) and shows the
 * matching object.
 */
using UnityEngine;

public class DifficultyChanger : MonoBehaviour
{
	public static readonly string PrefsKey = "Difficulty";
	
	public GameObject casual;
	public GameObject hard;
	
	private UIButton m_buttonColor;
	
	void Awake()
	{
		m_buttonColor = gameObject.GetComponent<UIButton>();
		if (casual == null || hard == null)
		{
			Debug.LogError("casual or hard is null");
		}
	}
	
	void OnEnable()
	{
		ApplySetting();
	}
	
	private void ApplySetting()
	{
		bool mode = PlayerPrefs.GetInt(PrefsKey, 0) == 1;
		casual.SetActiveRecursively(!mode);
		hard.SetActiveRecursively(mode);
		// The button's colour tween acts on whichever object is visible.
		m_buttonColor.tweenTarget = mode ? hard: casual;
	}
	
	private void OnClick()
	{
		bool mode = PlayerPrefs.GetInt(PrefsKey, 0) == 1;
		PlayerPrefs.SetInt(PrefsKey, mode ? 0 : 1);
		ApplySetting();
	}
}
