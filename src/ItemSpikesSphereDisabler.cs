/*
 * At Start, resets the shared Bumps counter, then deactivates this object when no "shoes_01_L"
 * object exists; otherwise it only disables this component.
 */
using UnityEngine;

public class ItemSpikesSphereDisabler : MonoBehaviour
{

    public static int Bumps = 0;

    void Start()
    {
        Bumps = 0;

        if (GameObject.Find("shoes_01_L") == null)
        {
            this.gameObject.active = false;
        }
        else
        {
            this.enabled = false;
        }
    }
}
