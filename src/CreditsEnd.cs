/*
 * Loads LevelToLoad WaitAfter seconds after this object stops being visible to every camera,
 * provided the static DoEnd flag is set; Start sets it again on each load.
 */
using UnityEngine;
using System.Collections;

 

 class CreditsEnd : MonoBehaviour {

    public static bool DoEnd = true;

    public float WaitAfter = 0;
    public string LevelToLoad;


    // Use this for initialization
    void Start () {

        DoEnd = true;
	
	}

    void OnBecameInvisible() {

        if (DoEnd) {

            StartCoroutine(EndOfCredits());

        }
    }

    IEnumerator EndOfCredits() {

        yield return new WaitForSeconds(WaitAfter);
        Application.LoadLevel(LevelToLoad);



    }

}
