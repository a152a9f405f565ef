/*
 * Renders the map at reduced resolution into a RenderTexture shown on a quad, and lets named
 * post-process shaders replace the quad's material. Awake stores the static Instance, sizes the
 * quad and builds the buffer at the Low factor, handing it to the map camera as its target.
 * Effects are registered once by name in a static table; UsePostProcessShader moves the current
 * buffer texture onto the chosen effect's material and ResetPostProcessShader puts back the saved
 * default. The static calls dereference Instance, so they need a woken component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FrameBufferComponent : MonoBehaviour
{

	/// <summary>
	/// Each wrapper looks up a shader by name and owns one Material built from it; OnGUI labels the
	/// effect and gives subclasses a 300 by 100 area above the label for their controls.
	/// </summary>
	public abstract class FrameBufferShader
	{
		protected FrameBufferShader (string shaderName)
		{
			Name = shaderName;
			Shader = Shader.Find (shaderName);
			Material = new Material (Shader);
		}

		public string Name { get; private set; }

		public Shader Shader { get; private set; }

		public Material Material { get; private set; }

		public void OnGUI ()
		{
			GUI.Label (new Rect (10, Screen.height - 110, 300, 30), Name);
			GUI.BeginGroup (new Rect (10, Screen.height - 210, 300, 100));
			onGUI ();
			GUI.EndGroup ();
		}

		protected virtual void onGUI ()
		{

		}
	}

	public class InvertPostProcessFX: FrameBufferShader
	{
		public InvertPostProcessFX () : base ("Custom/PostProcess/Invert") {
		}
	}
	
	public class BrightnessContrastPostProcessFX : FrameBufferShader
	{
		private float brightness = 1;
		private float contrast = 1;
		public BrightnessContrastPostProcessFX () : base ("Custom/PostProcess/BrightnessContrast") {
		}

		/// <summary>
		/// Reads both sliders, each ranging 0 to 5, and pushes their values to the material on
		/// every GUI pass.
		/// </summary>
		protected override void onGUI ()
		{
			GUILayout.Label ("Brightness: " + brightness);
			brightness = GUILayout.HorizontalSlider(brightness, 0, 5, GUILayout.Width(290));
			GUILayout.Label ("Contrast: " + contrast);
			contrast = GUILayout.HorizontalSlider(contrast, 0, 5, GUILayout.Width(290));

			Material.SetFloat ("_Brightness", brightness);
			Material.SetFloat ("_Contrast", contrast);
		}
	}

	static Dictionary<string,FrameBufferShader> postFX = new Dictionary<string,FrameBufferShader>();
	static FrameBufferShader currentPostProcessFX = null;

	/// <summary>
	/// Falls back to 1, full resolution, while no instance has woken.
	/// </summary>
	static public float CurrentQualityFactor {
		get {
			return Instance == null ? 1 : Instance.currentQualityFactor;
		}
	}

	public RenderTexture frameBuffer;
	public Transform LowResMapQuad;
	public Camera uiCamera;
	private MeshRenderer LowResMapMeshRenderer;
	private Material DefaultMaterial = null;
	public bool showFilters = false;
	public bool showOptions = true;

	public const int Low = 2;
	public const int High = 1;

	private float currentQualityFactor = 1.0f;
	private Dictionary<QualityManager.Quality, float> qualityFactor = new Dictionary<QualityManager.Quality, float>();

	public void Awake ()
	{
		Instance = this;
		// Quad width is fixed at 128 and depth follows the UI camera aspect, e.g. 16:9 gives 128
		// by 72.
		LowResMapQuad.localScale = new Vector3 (128, 1, 128 / uiCamera.aspect);
		qualityFactor.Add (QualityManager.Quality.Low, Low);
		qualityFactor.Add (QualityManager.Quality.High, High);
		// currentQualityFactor starts at 1, so only a different factor gets past the equality
		// check; Awake passes Low (2), which builds the first buffer.
		SetQualityFactor (qualityFactor [QualityManager.Quality.Low]);
	}

	void SetQualityFactor (float factor)
	{
		// Clamps to the range 1 to 2; on a 1920x1080 screen factor 2 gives a 960x540 buffer, with
		// Convert.ToInt32 rounding halves to even.
		factor = Mathf.Clamp (factor, High, Low);

		if (currentQualityFactor == factor) {
			return;
		}

		frameBuffer = new RenderTexture (System.Convert.ToInt32 (Screen.width / factor), System.Convert.ToInt32 (Screen.height / factor), 24);
		frameBuffer.Create ();
		frameBuffer.name = "RenderTexture - Frame Buffer Component";

		SOLDERA.Map.Map.Instance.FrameBuffer = frameBuffer;
		SOLDERA.Map.Map.Instance.mapCamera.targetTexture = SOLDERA.Map.Map.Instance.FrameBuffer;
		// The map camera renders once right away so the new texture has content before the next
		// frame.
		SOLDERA.Map.Map.Instance.mapCamera.Render();

		LowResMapMeshRenderer = LowResMapQuad.GetComponent<MeshRenderer>();
		LowResMapMeshRenderer.material.mainTexture = frameBuffer;
		// Kept so ResetPostProcessShader can restore the plain material after an effect has
		// replaced it.
		DefaultMaterial = LowResMapMeshRenderer.material;
		currentQualityFactor = factor;
		showFilters = true;
	}

	static public void RegisterPostProcessShader (FrameBufferShader postProcessFx)
	{
		// The first registration under a name wins; later ones with the same name are ignored.
		if (!postFX.ContainsKey (postProcessFx.Name)) {
			postFX.Add (postProcessFx.Name, postProcessFx);
		}
	}

	static public void UsePostProcessShader (string postProcessFxName)
	{
		// Unknown names do nothing; the effect material receives the current frame-buffer texture
		// before it replaces the quad's material.
		if (postFX.ContainsKey (postProcessFxName)) {
			currentPostProcessFX = postFX[postProcessFxName];
			currentPostProcessFX.Material.mainTexture = Instance.LowResMapMeshRenderer.material.mainTexture;
			Instance.LowResMapMeshRenderer.material = currentPostProcessFX.Material;
		}
	}

	static public void ResetPostProcessShader ()
	{
		currentPostProcessFX = null;
		Instance.LowResMapMeshRenderer.material = Instance.DefaultMaterial;
	}

	static public FrameBufferComponent Instance;
}
