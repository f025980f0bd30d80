/*
 * At start, tints every active UISprite on this object and its children with New_Color.
 */
using UnityEngine;

public class SetSpriteColor : MonoBehaviour
{
	public Color New_Color = new Color (1, 1, 1, 1);
	
	void Start()
	{
		UISprite[] sprites = GetComponentsInChildren<UISprite> ();
		foreach (UISprite sprite in sprites)
			sprite.color = New_Color;

	}
}
