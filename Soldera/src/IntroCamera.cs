/*
 * Renders a mirrored copy of the main camera into a reduced-resolution texture bound to the ground
 * material's _ReflectionTex, and re-renders it every frame.
 */
using UnityEngine;

public class IntroCamera : MonoBehaviour
{
	public Camera mainCamera;

	public RenderTexture reflectionTexture;
	public Renderer groundReflectionRenderer;

	int reducer = 2;

	Camera _camera;

	public new Camera camera
	{
		get {
			if (null == _camera)
			{
				_camera = GetComponent<Camera>();
			}

			return _camera;
		}
	}

	// Use this for initialization
	void Awake ()
	{
		// With reducer 2, a 1920x1080 screen gives a 960x540 texture with a 24-bit depth buffer.
		reflectionTexture = new RenderTexture(Screen.width / reducer, Screen.height / reducer, 24);
		reflectionTexture.Create();

		reflectionTexture.name = "RenderTexture - Intro Camera Reflection";
		camera.targetTexture = reflectionTexture;
		groundReflectionRenderer.material.SetTexture ("_ReflectionTex", reflectionTexture);
	}

	// Update is called once per frame
	void Update ()
	{
		Vector3 newPos = mainCamera.transform.position;
		// Reflects across the y = 0 plane: both the position height and the pitch angle are
		// negated.
		newPos.y = -newPos.y;
		transform.position = newPos;

		Vector3 camForward = mainCamera.transform.rotation.eulerAngles;
		camForward.x = -camForward.x;

		transform.rotation = Quaternion.Euler (camForward);
		camera.Render ();
	}
}
