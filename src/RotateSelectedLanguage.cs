/*
 * Spins this object about world Y at -150 degrees per second when its language matches the one
 * saved under LanguageChanger.PrefsKey. Otherwise it holds the object at the rotation it had on
 * wake.
 */
using UnityEngine;

public class RotateSelectedLanguage : MonoBehaviour
{
	public string language;
	private float rotSpeed = 0;
	private Quaternion rotBegin;


	// Use this for initialization
	void Awake ()
	{
		// On first run, stores "eng" as the saved language.
		if (!PlayerPrefs.HasKey(LanguageChanger.PrefsKey))
		{
			PlayerPrefs.SetString(LanguageChanger.PrefsKey , "eng");
		}

		rotBegin = transform.rotation;

		SetRotSpeed();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (rotSpeed!=0)
		{
			transform.Rotate(new Vector3(0, rotSpeed, 0) * Time.deltaTime, Space.World);
		}
	}


	private void SetRotSpeed()
	{
		rotSpeed = language == PlayerPrefs.GetString(LanguageChanger.PrefsKey) ? -150: 0;
		
		if (rotSpeed == 0)
		{
			transform.rotation = rotBegin;
		}
	}
}
