// Stand-in for 2D Toolkit (tk2d): a sprite with a colour and a text mesh with a text, nothing drawn.
using UnityEngine;

public class tk2dSprite : Component
{
	public Color color = new Color(1f, 1f, 1f, 1f);
}

public class tk2dTextMesh : Component
{
	public string text = "";
}
