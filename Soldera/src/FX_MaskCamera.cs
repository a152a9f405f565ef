/*
 * Takes the effect material, the mask and a size reduced by the given factor through init, points
 * its own camera at the mask, and each time its image is processed borrows a pooled texture of
 * that size and returns it before the method ends.
 */
using UnityEngine;

public class FX_MaskCamera : MonoBehaviour
{
	public Material fxMaterial;
	public RenderTexture mask;
	public RenderTexture buffer;

	int w;
	int h;

	public void init(Material fxMaterial, int reducer, RenderTexture mask)
	{
		this.fxMaterial = fxMaterial;
		this.mask = mask;
		w = Screen.width / reducer;
		h = Screen.height / reducer;

		GetComponent<Camera>().targetTexture = mask;
	}



	void OnRenderImage(RenderTexture src, RenderTexture dest)
	{
		Debug.Log("DONE");
		buffer = RenderTexture.GetTemporary(w, h, 24);


		fxMaterial.SetVector("offset", Vector2.right);
		fxMaterial.SetVector("offset", Vector2.up);
		
		for (int i = 0; i < 5; i++) {
			fxMaterial.SetVector("offset", Vector2.right);
			fxMaterial.SetVector("offset", Vector2.up);
			
		}
		RenderTexture.ReleaseTemporary(buffer);
	}
}
