// Stand-in for the NGUI kit: UIAtlas, a material and the named sprite rectangles in its texture.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public Material spriteMaterial;

	private List<UISpriteData> mSprites = new List<UISpriteData>();

	public Texture texture
	{
		get { return spriteMaterial != null ? spriteMaterial.mainTexture : null; }
	}

	public UISpriteData GetSprite(string name)
	{
		return mSprites.Find(s => s.name == name);
	}
}
