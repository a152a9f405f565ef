/*
 * Builds a disabled child camera that copies this camera's settings and draws the scene with a
 * replacement shader into a reduced-size mask texture. An FX_MaskCamera added to that child gets
 * the effect material and the mask. The mask is rendered once on wake and again whenever Space is
 * released, and image processing binds the mask to the mask material.
 */
using UnityEngine;


public class FX_GaussianBlur : MonoBehaviour
{
	public Material fxMaterial;
	public Material maskMaterial;
	public int reducer = 1;

	public RenderTexture mask;
	Vector3 startPosition;
	float startBlur;

	int w;
	int h;
	public Shader replacementShader;

	GameObject maskGameObject;
	Camera maskCamera;

	void Awake()
	{
		// Integer division: a 1920x1080 screen with reducer 2 gives a 960x540 mask, and a reducer
		// of 0 throws.
		w = Screen.width / reducer;
		h = Screen.height / reducer;
		mask = new RenderTexture(w, h, 24, RenderTextureFormat.ARGBHalf);
		maskGameObject = new GameObject("MaskCamera", typeof(Camera));
		maskGameObject.transform.parent = transform;
		maskGameObject.transform.localRotation = Quaternion.identity;
		maskGameObject.transform.localPosition = Vector3.zero;
		maskGameObject.transform.localScale = Vector3.one;

		maskCamera = maskGameObject.GetComponent<Camera>();
		maskCamera.CopyFrom(GetComponent<Camera>());
		maskCamera.targetTexture = mask;
		maskCamera.SetReplacementShader(replacementShader, string.Empty);
		// Disabled so the child camera draws only on the explicit Render calls.
		maskCamera.enabled = false;

		FX_MaskCamera maskC = maskGameObject.AddComponent<FX_MaskCamera>();
		maskC.init(fxMaterial, reducer, mask);

		maskCamera.Render();

	}
	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Space)) {
			Debug.Log("RENDER");
			maskCamera.Render();
		} 

	}


	void OnRenderImage(RenderTexture src, RenderTexture dest)
	{		
		maskMaterial.SetTexture("_MaskTex", mask);
	}

}
