/*
 * Keeps its camera disabled and gives it a screen-sized half-float target with 32-bit depth, which
 * FillRateTest01 renders into on demand and displays.
 */
using UnityEngine;

public class FillRateTest01_Camera : MonoBehaviour
{
	public RenderTexture rt;
	
	void Awake()
	{
		GetComponent<Camera>().enabled = false;
		rt = new RenderTexture(Screen.width, Screen.height, 32, RenderTextureFormat.ARGBHalf);
		rt.Create();
		GetComponent<Camera>().targetTexture = rt;
	}
	
	void OnRenderImage(RenderTexture src, RenderTexture dest)
	{
		// The target's colour and depth are discarded before the copy.
		rt.DiscardContents(true, true);
		Graphics.Blit(src, dest);
	}
}
