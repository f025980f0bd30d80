/*
 * Every frame, scales all four colour channels of the UISprite by a sine wave with Frequency
 * cycles per second, swinging between 1 and 1 - Amplitude. With Amplitude 0.2, coef runs from 0.8
 * to 1.0.
 */
using UnityEngine;

public class SpriteColorPulser : MonoBehaviour
{
	public float R = 1;
	public float G = 1;
	public float B = 1;
	public float A = 1;
	public float Amplitude = 0.2f;
	public float Frequency = 0.5f;


	
	// Update is called once per frame
	void Update ()
	{
		UISprite sprite = GetComponent<UISprite>();
		
		float amp = Amplitude*0.5f;
		float coef = 1 - (amp) + amp*Mathf.Sin(Frequency*(Time.time*Mathf.PI*2));
		Color col = new Color(R*coef, G*coef, B*coef, A*coef);
		sprite.color = col;
		
	}
}
