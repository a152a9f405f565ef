/*
 * Drives the mesh of wall screens in the communication room and the material that shows images on
 * them. Texture setters write the image, its aspect ratio and a clamping flag into the material,
 * and the transition variant first saves the old image and a start time for the material to use.
 * Each frame, Update sends the time, image quality and transition values to the material, projects
 * the four viewport corners onto a plane in front of the camera, and blends every mesh vertex
 * between its original position and its UV location on that plane. As the transition value goes
 * from 0 to 1, the screens move to the camera and the character slides sideways off its starting
 * spot.
 */
using SOLDERA.Map.Sprite;
using SOLDERA.Sound;

using UnityEngine;

public class CommRoomScreens : MonoBehaviour
{
	/// <summary>
	/// Used when no texture is given; a 1920x1080 image instead gives 1920 / 1080 ≈ 1.778.
	/// </summary>
	public const float WideScreenAspectRatio = 1.77f;
	public const float FullAspectRatio = 3.1859999f;

	public GameObject screens;
	public GameObject character;
	public Camera camera;
	public string defaultScreen;

	private MeshFilter meshFilter;
	private Vector3[] vertices;
	private Vector2[] uvs;


	private Vector3 initialPosition;
	private Vector3 characterInitialPosition;
	/// <summary>
	/// Blend factor read every frame: 0 leaves the mesh as modelled, 1 flattens every vertex onto
	/// the camera-facing plane.
	/// </summary>
	private FloatInterpolator transition;


	private FloatInterpolator imageQualityAnimated = new FloatInterpolator(1.0f);
	private Renderer screenRenderer;

	private float currentAspectRatio = WideScreenAspectRatio;
	private Vector3 topLeftPosition;
	private Vector3 topRightPosition;
	private Vector3 bottomLeftPosition;
	private Vector3 bottomRightPosition;
	/// <summary>
	/// Rebuilt every frame in Update, 5 units in front of the camera and facing it.
	/// </summary>
	private Plane screenPlane = new Plane();

	[HideInInspector]
	public bool noUpdate = true;

	public Texture CurrentScreenTexture
	{
		get { return screenRenderer.material.GetTexture("_MainTex"); }
	}

	public Texture PreviousScreenTexture
	{
		get { return screenRenderer.material.GetTexture("_PreviousTex"); }
		set { screenRenderer.material.SetTexture("_PreviousTex", value); }
	}

	public float ClampTexture
	{
		get { return screenRenderer.material.GetFloat("_ClampTexture"); }
		set { screenRenderer.material.SetFloat("_ClampTexture", value); }
	}

	public Color BgColor
	{
		get
		{
			return screenRenderer != null ? screenRenderer.material.GetColor("_BgColor") : Color.white;
		}

		set
		{
			if(screenRenderer != null)
			{
				screenRenderer.material.SetColor("_BgColor", value);
			}
		}
	}

	/// <summary>
	/// Looks up the screens object and its renderer if they are still missing, so it can be called
	/// before Awake has run.
	/// </summary>
	public void setScreenTexture(Texture screenTexture, float imageQuality = 0)
	{

		if (screens == null)
		{
			screens = transform.Find("generatedScreens").gameObject;
		}

		if (screenRenderer == null)
		{
			screenRenderer = screens.GetComponent<Renderer>();
		}

		if (screenTexture != null)
		{
			// Integer width and height are divided as floats; a 1024x512 texture gives 2.0.
			currentAspectRatio = screenTexture.width / (float)screenTexture.height;
		}
		else
		{
			currentAspectRatio = WideScreenAspectRatio;
		}

		screenRenderer.sharedMaterial.SetTexture("_MainTex", screenTexture);
		screenRenderer.sharedMaterial.SetFloat("_AspectRatio", currentAspectRatio);
		imageQualityAnimated.setTarget(imageQuality, 0.15f);

		// A null texture passes a null name and gets a clamp value of 1.
		ClampTexture = getClampingValue(screenTexture != null ? screenTexture.name : null);
	}

	/// <summary>
	/// Only the two names listed return 0; every other name, and null, returns 1.
	/// </summary>
	private float getClampingValue(string textureName)
	{
		if (textureName == "Preload/Intro/intro_04.png")
		{
			return 0;
		}
		else if(textureName == "CommRoomSnapshot")
		{
			return 0;
		}

		return 1;
	}

	/// <summary>
	/// White for a missing texture or the one named image, black for everything else.
	/// </summary>
	public Color GetColorValue(Texture2D texture)
	{
		if (texture == null || texture.name == "Preload/Intro/intro_00.jpg")
		{
			return Color.white;
		}

		return Color.black;
	}

	/// <summary>
	/// Reads and writes through screenRenderer before setScreenTexture's own lookup, so Awake must
	/// already have set the renderer. The old image is stored as _PreviousTex and _StartTime is
	/// stamped before the new image is set, so the material holds both images and the moment the
	/// swap began.
	/// </summary>
	public void setScreenTextureTransition(Texture screenTexture, float imageQuality = 0)
	{

		PreviousScreenTexture = CurrentScreenTexture;
		screenRenderer.sharedMaterial.SetFloat("_StartTime", Time.time);
		setScreenTexture(screenTexture, imageQuality);
	}

	public void setScreensForScene()
	{
		transition.setTarget(1.0f, 0.5f);
		imageQualityAnimated.setTarget(1.0f, 0.5f);
		screenRenderer.sharedMaterial.SetFloat("_AspectRatio", FullAspectRatio);
	}

	public void setScreensForCommRoom()
	{
		transition.setTarget(0.0f, 0.5f);
		screenRenderer.sharedMaterial.SetFloat("_AspectRatio", FullAspectRatio);
	}

	public void SetQuality(float quality, float time = 0)
	{
		imageQualityAnimated.setTarget(quality, time);
	}

	private void Awake()
	{
		screenRenderer = screens.GetComponent<Renderer>();
		screenRenderer.sharedMaterial.SetFloat("_StartTime", -2);
		meshFilter = screens.GetComponent<MeshFilter>();
		vertices = meshFilter.mesh.vertices;
		uvs = meshFilter.mesh.uv;

		// Keeps the character's vertical position and depth in view but moves it to 22.5% across
		// the viewport from the left.
		Vector3 characterPosition = camera.WorldToViewportPoint(character.transform.position);
		characterPosition.x = 0.225f;
		character.transform.position = camera.ViewportToWorldPoint(characterPosition);

		// Both starting positions are stored after the character move, because Update and
		// lerpScreens offset from them.
		initialPosition = screens.transform.position;
		characterInitialPosition = character.transform.position;

		transition = new FloatInterpolator(0.0f);

		noUpdate = false;
	}

	private void Start()
	{ 
		if (Soldera.CommRoom.CommRoom.instance.AnimatedTextureManager.CurrentScene == IntroAnimatedTexture.Scene.None)
			Soldera.CommRoom.CommRoom.instance.SetAnimatedScreenTexture(IntroAnimatedTexture.Scene.Globe);
	}

	/// <summary>
	/// Bilinear mapping onto the projected quad: uv (0,0) gives the bottom-left corner, (1,1) the
	/// top-right, and (0.5,0.5) its centre.
	/// </summary>
	private Vector3 uvToScreen(Vector2 uv)
	{
		Vector3 top = Vector3.Lerp(topLeftPosition, topRightPosition, uv.x);
		Vector3 bottom = Vector3.Lerp(bottomLeftPosition, bottomRightPosition, uv.x);
		return Vector3.Lerp(bottom, top, uv.y);
	}

	private void lerpScreens()
	{
		Vector3[] linearLerp = new Vector3[vertices.Length];

		for (int i = 0; i < linearLerp.Length; i++)
		{
			linearLerp[i] = Vector3.Lerp(vertices[i], uvToScreen(uvs[i]), transition.value);
		}

		meshFilter.mesh.vertices = linearLerp;
		// At transition 1 the screens object sits at the camera position, matching the corner
		// positions, which are taken from the camera's ray origin.
		screens.transform.position = Vector3.Lerp(initialPosition, camera.transform.position, transition.value);
	}

	private Vector3 getCornerPosition(Vector3 corner)
	{
		// The corner is a viewport point, so (0,1) is top left and (1,0) bottom right; the value
		// returned is the offset from the ray's origin to where the ray meets screenPlane.
		Ray ray = camera.ViewportPointToRay(corner);
		float rayDistance;
		screenPlane.Raycast(ray, out rayDistance);
		return ray.direction * rayDistance;
	}

	private void Update()
	{
		// Pressing T restamps _StartTime, which replays whatever the material times from it.
		if (Input.GetKeyDown(KeyCode.T))
		{
			screenRenderer.sharedMaterial.SetFloat("_StartTime", Time.time);
		}

		// The current time is sent before the noUpdate check, so the material keeps receiving time
		// even while the rest of Update is skipped.
		screenRenderer.sharedMaterial.SetFloat("_CurrentTime", Time.time);

		if (noUpdate)
		{
			return;
		}

		screenRenderer.material.SetFloat("_ImageQuality", imageQualityAnimated.value);
		screenRenderer.material.SetFloat("_Transition", transition.value);
		screenPlane.SetNormalAndPosition(-camera.transform.forward, camera.transform.position + camera.transform.forward * 5);

		// The corners are recomputed every frame from the plane set just above, so the flattened
		// screens follow camera movement.
		topLeftPosition = getCornerPosition(Vector3.up);
		topRightPosition = getCornerPosition(Vector3.one);
		bottomLeftPosition = getCornerPosition(Vector3.zero);
		bottomRightPosition = getCornerPosition(Vector3.right);

		lerpScreens();

		// At transition 1 the character has moved 2 units along its left side; at 0 it is back at
		// the position recorded in Awake.
		character.transform.position = characterInitialPosition - character.transform.right * 2.0f * transition.value;
	}
}
