/*
 * Measures the frame rate over windows of updateInterval seconds and keeps running totals for an
 * overall average. When the preference is on, it shows the level, difficulty, both rates and the
 * camera position relative to the start and finish.
 */
using UnityEngine;

/// <summary>
/// Attach to the GUIText Fps gameobject
/// </summary>
internal class FpsScript : MonoBehaviour
{
	public float updateInterval = 0.5f;
	public GUIText Text;
	public GUIText TextBevel;
	
	private float accum;
	private int frames;
	private float accumTotal;
	private float framesTotal;
	private float timeleft;
	private Transform mainCamera;
	private Vector3 start;
	private Transform finish;
	private string m_difficulty;
	
	public float PosX;
	public float PosY;
	
	private void Start()
	{
		timeleft = this.updateInterval;
		
		mainCamera = GameObject.Find("MainCamera").transform;
		// These lookups run before the early return, so GetX still works for Deadly when the text
		// is hidden.
		start = GameObject.Find("CapsulePlayer").GetComponent<PlayerStartPosition>().StartPosition;
		finish = GameObject.Find("CubeFinish").transform;
		
		bool mode = PlayerPrefs.GetInt(FpsEnabler.PrefsKey, 0) == 1;
		Text.enabled = mode;
		TextBevel.enabled = mode;
		if (!mode)
		{
			return;
		}
		TextBevel.material.color = Color.black;
		bool diff = PlayerPrefs.GetInt(DifficultyChanger.PrefsKey, 0) == 1;
		m_difficulty = diff ? "H" : "C";
	}

	public float GetAverageFPS()
	{
		// Before the first window closes both totals are zero, and the result is NaN.
		return accumTotal / framesTotal;
	}
	
	public float GetX()
	{
		// With start x at 0 and finish x at 200, a camera at x 50 gives 25.
		return ((mainCamera.position.x - start.x) / (finish.position.x - start.x)) * 100f;
	}

	private void Update()
	{
		if (Time.timeScale == 0f)
		{
			return;
		}
		this.timeleft -= Time.deltaTime;
		// Each frame adds its instantaneous rate scaled by timeScale, capped at 1000 by the
		// minimum delta; 25 frames of 0.02 s add 1250, which is shown as 50.
		this.accum += Time.timeScale / Mathf.Max(Time.deltaTime, 0.001f);
		this.frames++;
		
		if (this.timeleft <= 0f)
		{
			this.accumTotal += this.accum;
			this.framesTotal += this.frames;
			
			if (Text.enabled)
			{
				// convert x, y to % of length
				PosX = (((mainCamera.position.x - start.x) / (finish.position.x - start.x)) * 100f);
				PosY = (((mainCamera.position.y - start.y) / finish.position.y) * 100f);
			    this.Text.text = string.Format("({0}) {5}\n{1:0.##} ({4:0.##})\nx:{2:0.00} y:{3:0.00}\n", Application.loadedLevelName, this.accum / this.frames, PosX, PosY, accumTotal / framesTotal, m_difficulty);
			    this.TextBevel.text = this.Text.text;
			}
			
			this.timeleft = this.updateInterval;
			this.accum = 0f;
			this.frames = 0;
		}
	}
}
