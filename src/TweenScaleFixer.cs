/*
 * Its only behaviour is logging an error on enable that names the object still carrying it.
 */
using UnityEngine;

[AddComponentMenu("qualaza/Tween Scale Fixer")]
[RequireComponent(typeof(TweenScale))]
public class TweenScaleFixer : MonoBehaviour 
{
	void OnEnable () 
	{
		Debug.LogError("Deprecated. Remove from " + name);
	}
}
