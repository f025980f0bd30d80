/*
 * When the prefs flag under FpsEnabler.PrefsKey is 1, labels each child UISprite with its index in
 * GetComponentsInChildren order. Otherwise the component disables itself in Awake and creates
 * nothing.
 */
using UnityEngine;

class AllCloudsDebugger : MonoBehaviour {
	public UIFont Font;
	
	void Awake() {	
		bool visible = PlayerPrefs.GetInt(FpsEnabler.PrefsKey, 0) == 1;
		if(!visible) {
			enabled = false;
			return;
		}
		var clouds = gameObject.GetComponentsInChildren<UISprite>();
		for (int i = 0; i < clouds.Length; i++) {
			var go = new GameObject("debugNum");
        	var num = go.AddComponent<UILabel>();
			num.font = Font;
			num.text = i.ToString();
			num.transform.parent = transform;
			// Places each number 0.8 of the sprite's world height above its centre and 0.2 units
			// nearer on z.
			num.transform.position = clouds[i].transform.position +
				new Vector3(0, clouds[i].transform.lossyScale.y*0.8f, -0.2f);
			num.transform.localScale = new Vector3(0.5f,0.5f,1);
		}
	}
}
