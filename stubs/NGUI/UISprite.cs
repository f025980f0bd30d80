// Stand-in for NGUI's UISprite: keeps its atlas and colour; nothing is drawn.
using UnityEngine;

public class UISprite : UIWidget
{
	public UIAtlas atlas;
}
