/*
 * Opens the GetMoreCoins screen after storing the current root object's name under PrefsKey, which
 * lets MenuOpenOther return to it, and then hides the current root.
 */
using UnityEngine;

public class MenuOpenGetCoins : MonoBehaviour 
{
 public GameObject GetMoreCoins;
 
 public static readonly string PrefsKey = "OpenGetCoinsBack";
 
 public void OpenGetCoins()
 {
    if(!enabled)
     return;
     
     // Nothing is opened or stored while that scene exists.
     if(TA_GetCoinsDisabler.SceneExists())
      return;
     
     PlayerPrefs.SetString(PrefsKey, transform.root.gameObject.name);
     
     GetMoreCoins.active = true;
     GetMoreCoins.SetActiveRecursively(true);
     transform.root.gameObject.SetActiveRecursively(false);
 }
}
