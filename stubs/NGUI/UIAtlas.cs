// Stand-in for the NGUI kit: UIAtlas, a material and the named sprite rectangles in its texture.
// The rectangles come with the atlas asset, which is not here: an atlas holds no sprite.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public Material spriteMaterial;

	public Texture texture
	{
		get { return spriteMaterial != null ? spriteMaterial.mainTexture : null; }
	}

	public UISpriteData GetSprite(string name)
	{
		return null;
	}
}
