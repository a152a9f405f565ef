/*
 * Allocates two screen-sized half-float render textures with point filtering, shows one of them on
 * another object's material, and while that texture exists pushes the frame time and two source
 * textures into the effect material each time the camera's image is processed.
 */
using UnityEngine;


public class FX_Flow : MonoBehaviour
{
	public Texture2D main;
	public Texture2D flow;

	public Material fxMaterial;
	public RenderTexture backBuffer;
	public RenderTexture temp;

	public GameObject go;
	bool init = true;
	
	void Awake()
	{
		backBuffer = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.ARGBHalf);
		backBuffer.filterMode = FilterMode.Point;
		backBuffer.Create();
		
		temp = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.ARGBHalf);
		temp.filterMode = FilterMode.Point;
		temp.Create();
	}

	void Start()
	{
		// Start runs after Awake, so backBuffer is already created when it is assigned to the
		// renderer's material.
		go.GetComponent<Renderer>().material.mainTexture = backBuffer;
	}

	void OnRenderImage(RenderTexture src, RenderTexture dest)
	{
		if (backBuffer == null) return;
		if (init) {
			init = false;
		} 
		fxMaterial.SetFloat("deltaTime", Time.deltaTime);
		fxMaterial.SetTexture("_MainTex", main);
		fxMaterial.SetTexture("_FlowTex", flow);
	}
}
