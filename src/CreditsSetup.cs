using UnityEngine;

/// <summary>
/// Add spacing between the distances of all children
/// </summary>
class CreditsSetup : MonoBehaviour {

    public float EntriesDistance = 0;

    void Start() {

        // find all the entries
        CreditsEntry[] entries = gameObject.GetComponentsInChildren<CreditsEntry>();

        // The first entry keeps its own position. Each later entry starts below the previous
        // entry's top by that entry's TextHeight plus EntriesDistance.
        CreditsEntry lastEntry = null;

        // Set their top distance on advance
        foreach (CreditsEntry entry in entries) {

            // Not if the current one is the first one (lastEntry is still null))
            if (lastEntry != null) {

                // Assign the calculated height
                entry.transform.localPosition = new Vector3(0, lastEntry.transform.localPosition.y - lastEntry.TextHeight - EntriesDistance, 0);
            
            }

            lastEntry = entry;


        }

    }

}
