/*
 * Sizes its quad in Awake to cover the tracked orthographic camera's view. Each frame it passes
 * the mouse position to the material's _UvOffset as a fraction of the screen measured from the
 * centre.
 */
using UnityEngine;

public class FogOfWarComponent : MonoBehaviour {
	public Camera trackedCamera;
	public Vector3 uvOffset;
	public MeshRenderer renderer;
	void Awake()
	{
		transform.localScale = new Vector3(trackedCamera.orthographicSize * trackedCamera.aspect * 2, trackedCamera.orthographicSize * 2, 1);
	}
	void Update()
	{
		uvOffset = Input.mousePosition;
		uvOffset.x -= Screen.width/2;
		uvOffset.y -= Screen.height/2;
		// e.g. width 1920 and mouse x 1440 give (1440 - 960) / 1920 = 0.25.
		uvOffset.x /= Screen.width;
		uvOffset.y /= Screen.height;
		renderer.material.SetVector("_UvOffset", uvOffset);
	}
}
