using System.IO;
using System.Collections.Generic;
using UnityEngine;
using SOLDERA.Utility;

/// <summary>
/// Use this script to load textures from AssetBundles without having to use Material.SetTexture,
/// which is actually shader-dependent. For example, if one uses the TransparentColored shader,
/// the texture must be set using _MainTex. If one wants to set a normal map, one would need
/// to use _BumpMap instead. The following class was designed to ease the process of replacing
/// textures on a material on a per need basis and since it's a MonoBehaviour, there are some
/// amazing capabilities and ease of use. The script can be directly used on a MeshRenderer's material,
/// on a UITexture atlas's material and a UI2DSprite's material (applicable for NGUI 3.00 onwards only)
/// </summary>

public class StreamingAssetMaterial : MonoBehaviour {

	//The following two arrays must have same size. These are facilitators to use other pre-defines
	//textures in the shader to use. Each entry in ShaderTextureProperties corresponds
	//to an element in texture array
	public string[] ShaderTextureProperties;
	/// <summary>
	/// Each entry pairs with the ShaderTextureProperties entry at the same index; a shorter
	/// properties array throws in Awake.
	/// </summary>
	public string[] Textures;

	public Shader shader { get; private set; }

	[Tooltip("When the textures requested were not found in the cache, they are added using this tag.")]
	public string tag = "DefaultTag";

	MeshRenderer meshRenderer;
	UIAtlas atlas;
	UI2DSprite ui2DSprite;
	static List<StreamingAssetMaterial> materials = null;

	public Material Material {
		get {
			// Checks run in this order, so a mesh renderer wins over an atlas, and an atlas over a
			// 2D sprite.
			if (meshRenderer != null) return meshRenderer.sharedMaterial;
			if (atlas != null) return atlas.spriteMaterial;
			if (ui2DSprite != null) return ui2DSprite.material;
			return null;
		}
	}

	/// <summary>
	/// Initialization and initial texture loading.
	/// </summary>
	public void Awake() {
		// Renderer references are looked up only once, since a shader found earlier skips
		// SetShader.
		if (shader == null) SetShader();
		if (Textures != null){
			for (int i = 0; i < Textures.Length; i++) {
				if (!string.IsNullOrEmpty(Textures[i])) {
					SetTexture(ShaderTextureProperties[i],Textures[i]);
				}
			}
		}
		if (Textures == null) Debug.Log("No textures found");
	}

	/// <summary>
	/// Collects and stores the shader information of the attached renderer.
	/// </summary>
	public void SetShader () {
		meshRenderer = GetComponent<MeshRenderer>();
		if (meshRenderer != null) {
			shader = meshRenderer.sharedMaterial.shader;
			// Hides the renderer in the inspector while this component manages it; Disable
			// restores it.
			meshRenderer.hideFlags = HideFlags.HideInInspector;
		}
		atlas = GetComponent<UIAtlas>();
		if (atlas != null) shader = atlas.spriteMaterial.shader;
		ui2DSprite = GetComponent<UI2DSprite>();
		// Later checks overwrite the shader, so with several renderers the last one found is used.
		if (ui2DSprite != null) shader = ui2DSprite.shader;
	}

    /// <summary>
    /// Disables the texture replacement feature by restoring the
    /// mesh renderer's hide flags. Also called when the object is destroyed.
    /// </summary>
    public void Disable() {
        if (meshRenderer != null) {
            meshRenderer.hideFlags = HideFlags.None;
        }
    }

	void OnDestroy() {
		Disable();
	}

	/// <summary>
	/// User method to change the texture replacement. User provides
	/// the name of the texture to change and the path from the AssetBundle
	/// and the rest is taken care of.
	/// </summary>
	/// <param name="name">Name of the texture to be replaced.</param>
	/// <param name="path">Path of the texture in AssetBundle.</param>
	public void SetTexture(string name, string path){
		// Requires SetShader to have run; otherwise the renderer references are all null and
		// nothing loads.
		if (meshRenderer == null && atlas == null && ui2DSprite == null) return;

		if (string.IsNullOrEmpty(path)) return;

		// Loading is asynchronous, so the texture is applied later in the callback, and only if it
		// arrives non-null.
		StreamingAssetUtility.LoadTextureAsync(path, true, (Texture2D texture) => {
			_onTextureLoaded(name, path, texture);
		}, tag);
	}
	
	void _onTextureLoaded(string name, string path, Texture2D texture)
	{
		if (texture == null)
			return;
		
		if (meshRenderer != null)
		{
			// Changes the shared material, so every renderer using that material shows the new
			// texture.
			meshRenderer.sharedMaterial.SetTexture(name, texture);
		}
		
		if (atlas != null)
		{
			atlas.spriteMaterial.SetTexture(name, texture);
		}
		
		if (ui2DSprite != null) {
			if (ui2DSprite.material == null) {
				// A sprite without a material gets a fresh one built from its own shader before
				// the texture is set.
				ui2DSprite.material = new Material(ui2DSprite.shader);
			}
			ui2DSprite.material.SetTexture(name, texture);
		}
	}

	public static void Init() {
		materials = new List<StreamingAssetMaterial>();
	}

	/// <summary>
	/// Init must run first or materials is null; nothing shown adds to the list, so the loop
	/// re-runs Awake only for entries added elsewhere.
	/// </summary>
	public static void PreloadedTexturesAreReady() {
		for (int i = 0; i < materials.Count; i ++) {
			materials[i].Awake();
		}
	}
}
