/*
 * Reports the loaded scene's name as a screen view when this object starts.
 */
using UnityEngine;

internal class AnalyticsSceneSender : MonoBehaviour {

    void Start()
    {
        AnalyticsWrapper.SendCurrentScene();
    }
}
