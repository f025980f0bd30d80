/*
 * Quits once a configured UTC deadline has passed, then posts the Base64-encoded user id to a
 * server and quits on a network error or on any reply other than "0".
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;

public class DateTimeBlock : MonoBehaviour
{
	public int Y = 1;
	public int M = 1;
	public int D = 1;
	public int H;
	public string UserId;
	
	void Start()
	{
		if (!enabled)
		{
			return;
		}
		// A year of 1, the default, means no deadline; otherwise the deadline is year Y plus M-1
		// months, D-1 days and H hours, so M=3, D=5, H=12 is noon on the fifth day of the third
		// month.
		if (Y != 1)
		{
			if (DateTime.UtcNow >= new DateTime(Y, 1, 1).AddMonths(M - 1).AddDays(D - 1).AddHours(H))
			{
				AnalyticsWrapper.SendEvent("Time limit", "Exit", "Time limit exceeded");
				Application.Quit();
			}
		}
		else
		{
			Debug.Log("DateTime not set");
		}
		CheckUpdates();
	}
	
	public void CheckUpdates()
	{
		if (string.IsNullOrEmpty(UserId))
		{
			return;
		}
		byte[] byteArray = Encoding.UTF8.GetBytes(UserId);
		string param = Convert.ToBase64String(byteArray);
		string www_url = "http://update.example/checkupdate.php";
		WWWForm form = new WWWForm();
		form.AddField("gaQZGBKPAw", param);
		WWW hs_get = new WWW(www_url, form);
		StartCoroutine(CheckUpdates(hs_get));
	}
		
	private IEnumerator CheckUpdates(WWW www)
	{
		yield return www;
		if (www.error != null)
		{
			Debug.LogError("WWW Error: " + www.error);
			Application.Quit();
		}
		if (www.text != "0")
		{
			Application.Quit();
		}
	}

	void Update() 
	{
	}
}
