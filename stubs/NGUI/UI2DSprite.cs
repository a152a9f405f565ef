// Stand-in for the NGUI kit: UI2DSprite, a widget showing a Unity Sprite.
using UnityEngine;

public class UI2DSprite : UIBasicSprite
{
	public Sprite sprite2D;

	public Shader shader
	{
		get { return material != null ? material.shader : Shader.Find("Unlit/Transparent Colored"); }
	}
}
