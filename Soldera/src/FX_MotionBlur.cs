/*
 * Pans the camera while the mouse is dragged or Space is held. When one frame's movement is large
 * enough, the frame goes through a blur material driven by that movement, otherwise it is copied
 * unchanged.
 */
using UnityEngine;


public class FX_MotionBlur : MonoBehaviour
{
	public Material fxMaterial;
	public float factor = 0.1f;
	
	private bool use;
	bool dragged;
	Vector2 blurVector = Vector2.zero;
	Vector3 lastPosition;
	
	void Awake()
	{
		
	}
	
	void Update()
	{
		use = false;
		if (Input.GetMouseButtonDown(0)) {
			dragged = true;
			lastPosition = Input.mousePosition;
		}
		
		if (Input.GetMouseButtonUp(0)) {
			dragged = false;
		}
		
		
		if (dragged || Input.GetKey(KeyCode.Space)) {
			blurVector = Input.mousePosition - lastPosition;
			
			lastPosition = Input.mousePosition;
			
			// orthographicSize is half the view height, so f * 2 is world units per pixel: size 5
			// on a 1000-pixel screen moves 0.01 units per pixel.
			float f = GetComponent<Camera>().orthographicSize / Screen.height;
			// Subtracting moves the camera against the pointer, so the scene follows the drag.
			transform.position -= new Vector3(blurVector.x, blurVector.y, 0) * f * 2;
			blurVector *= 0.5f;
			
			// The halved vector must exceed 10, so blur needs a raw move of more than 20 pixels in
			// a single frame.
			use = blurVector.magnitude > 10;
		} else {
			blurVector = Vector2.zero;
		}
	}
	
	void OnRenderImage(RenderTexture src, RenderTexture dest)
	{
		// Without blur the frame is still copied, so the camera's output is never left empty.
		if (!use) { Graphics.Blit(src, dest); return; }
		fxMaterial.SetVector("blurVector", blurVector * factor);
		fxMaterial.SetTexture("_MainTex", src);
		
		RenderTexture temp = RenderTexture.GetTemporary(Screen.width, Screen.height, 24, RenderTextureFormat.ARGBHalf);
		Graphics.Blit(src, temp, fxMaterial);
		Graphics.Blit(temp, dest);
		RenderTexture.ReleaseTemporary(temp);
	}
}
