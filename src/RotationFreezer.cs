/*
 * On every physics step, resets the world rotation to identity, cancelling any rotation.
 */
using UnityEngine;

class RotationFreezer : MonoBehaviour
{
    void FixedUpdate() {
        this.transform.rotation = Quaternion.identity;
    }
}
