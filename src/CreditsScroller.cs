using UnityEngine;

/// <summary>
/// Makes this object gradually move up
/// </summary>
class CreditsScroller : MonoBehaviour {

    public float Speed = 0;

    Vector3 m_d;

    /// <summary>
    /// Speed is read only here, so changing it later has no effect.
    /// </summary>
    void Awake() {

        m_d = new Vector3(0, Speed, 0);

        transform.localPosition = new Vector3(0, -450, 0);

    }

    // Update is called once per frame
    void Update ()
    {

        transform.Translate(m_d * Time.deltaTime, Space.Self);

    }
}
