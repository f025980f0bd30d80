using UnityEngine;

/// <summary>
/// Pulses a label's brightness between 1 minus Amplitude and 1, alpha included.
/// </summary>
public class LabelColorPulser : MonoBehaviour
{
    public float Amplitude = 0.2f;
    public float Frequency = 0.5f;

    public float R = 1.0f;
    public float G = 1.0f;
    public float B = 1.0f;
    public float A = 1.0f;

    void Update()
    {
        UILabel label = this.GetComponent<UILabel>();

        float halfAmplitude = this.Amplitude * 0.5f;
        // With Amplitude 0.2, val runs from 0.8 to 1.0; the phase is Frequency times time times
        // 2π.
        float val = 1.0f - halfAmplitude + halfAmplitude * Mathf.Sin(this.Frequency * (Time.time * Mathf.PI * 2.0f));
        Color color = new Color(R*val, G*val, B*val, A*val);

        label.color = color;
    }
} 
