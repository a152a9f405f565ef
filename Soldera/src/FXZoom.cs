/*
 * Allocates a screen-sized half-float render texture with a 24-bit depth buffer when the component
 * wakes.
 */
using UnityEngine;


public class FxZoom : MonoBehaviour
{
	private RenderTexture buffer;

	void Awake()
	{
		buffer = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.ARGBHalf);
		buffer.Create();
	}
}
