// Stand-in for the NGUI kit: UISprite, a widget showing one sprite of an atlas.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;

	/// <summary>
	/// Local addition: with useCustomMaterial the sprite uses customMaterial instead of the
	/// atlas material.
	/// </summary>
	public bool useCustomMaterial;
	public Material customMaterial;

	public override Material material
	{
		get
		{
			if (useCustomMaterial && customMaterial != null) return customMaterial;
			return atlas != null ? atlas.spriteMaterial : null;
		}
	}
}
