using UnityEngine;

public class SetSpriteColor : MonoBehaviour
{
	public Color New_Color = new Color (1, 1, 1, 1);
	
	void Start()
	{
		UISprite[] Sprites = GetComponentsInChildren<UISprite> ();
		foreach (UISprite DisablingSprite in Sprites)
			DisablingSprite.color = New_Color;

	}
}
