// Stand-in for NGUI's UIAtlas: a material holding named sprites; an atlas with a replacement passes every
// question to it (as localized atlases are swapped in); nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	/// <summary>Whether sprite rectangles are in pixels of the texture or in 0..1 texture coordinates.</summary>
	public enum Coordinates
	{
		Pixels,
		TexCoords,
	}

	/// <summary>One named sprite: its rectangle in the texture and its paddings (parts of its size).</summary>
	[System.Serializable]
	public class Sprite
	{
		public string name = "";
		public Rect outer = new Rect(0f, 0f, 1f, 1f);
		public float paddingLeft;
		public float paddingRight;
		public float paddingTop;
		public float paddingBottom;

		internal Sprite Copy() { return (Sprite)MemberwiseClone(); }
	}

	/// <summary>The atlas's own sprites, which GetSprite looks through.</summary>
	public List<Sprite> spriteList = new List<Sprite>();

	Material m_material;
	Coordinates m_coordinates = Coordinates.Pixels;
	UIAtlas m_replacement;

	public Material spriteMaterial
	{
		get { return m_replacement != null ? m_replacement.spriteMaterial : m_material; }
		set { m_material = value; }
	}

	public Coordinates coordinates
	{
		get { return m_replacement != null ? m_replacement.coordinates : m_coordinates; }
		set { m_coordinates = value; }
	}

	/// <summary>The atlas that answers in this one's place; the atlas itself means none, another that leads back to it is refused.</summary>
	public UIAtlas replacement
	{
		get { return m_replacement; }
		set
		{
			if (value == this)
				value = null;
			for (UIAtlas a = value; a != null; a = a.m_replacement)
			{
				if (a == this)
				{
					Debug.LogError(name + ": an atlas cannot be its own replacement");
					return;
				}
			}
			m_replacement = value;
		}
	}

	/// <summary>The sprite of that name, or null when the atlas has none.</summary>
	public Sprite GetSprite(string name)
	{
		if (m_replacement != null)
			return m_replacement.GetSprite(name);
		foreach (Sprite s in spriteList)
		{
			if (s != null && s.name == name)
				return s;
		}
		return null;
	}

	internal override void OnCloned()
	{
		List<Sprite> copies = new List<Sprite>();
		foreach (Sprite s in spriteList)
			copies.Add(s != null ? s.Copy() : null);
		spriteList = copies;
	}
}
