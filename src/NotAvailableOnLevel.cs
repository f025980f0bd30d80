/*
 * Logs an error naming the object on Start, saying that the whole object, or this component if the
 * object is needed, should be disabled in the level.
 */
using UnityEngine;

public class NotAvailableOnLevel : MonoBehaviour {

  void Start() {
    Debug.LogError(gameObject.name + ": Wyłączyć cały obiekt lub komponent jeśli obiekt jest potrzebny w levelu");
  }
}
