// Stand-in for the Unity engine (UnityEngine): rendering, art and physics types. Nothing is drawn here:
// textures, materials, shaders, meshes and renderers are plain objects that keep what is set on them; the
// Camera has a plain orthographic/perspective projection model (WorldToViewport/ViewportToWorld invert
// each other); there is no physics scene, so Physics.Raycast hits nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4,
	}

	public enum RenderTextureFormat
	{
		Default = 7,
		ARGBHalf = 2,
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
	}

	public enum MeshTopology
	{
		Triangles = 0,
		Quads = 2,
	}

	public enum CameraClearFlags
	{
		SolidColor = 2,
		Depth = 3,
		Nothing = 4,
	}

	public enum DepthTextureMode
	{
		None = 0,
	}

	public class Texture : Object
	{
		internal int m_Width;
		internal int m_Height;

		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }
		public int anisoLevel { get; set; }
		public FilterMode filterMode { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] m_Pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			m_Width = width;
			m_Height = height;
		}

		// allocated on first use
		Color[] Pixels
		{
			get
			{
				if (m_Pixels == null || m_Pixels.Length != m_Width * m_Height) m_Pixels = new Color[m_Width * m_Height];
				return m_Pixels;
			}
		}

		public void SetPixels(Color[] colors)
		{
			if (colors == null || colors.Length < m_Width * m_Height) throw new ArgumentException("Array size must be at least width*height");
			Array.Copy(colors, Pixels, m_Width * m_Height);
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					block[j * blockWidth + i] = Pixels[(y + j) * m_Width + x + i];
			return block;
		}

		// nothing to upload
		public void Apply() { }

		// Takes the size from a PNG or JPEG header (no decoding: nothing is drawn).
		public bool LoadImage(byte[] data)
		{
			int w, h;
			if (data == null || !ImageSize(data, out w, out h)) return false;
			m_Width = w;
			m_Height = h;
			m_Pixels = null;
			return true;
		}

		static bool ImageSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
			{
				w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
				h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
				return true;
			}
			if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
			for (int i = 2; i + 9 < d.Length;)
			{
				if (d[i] != 0xFF) return false;
				int marker = d[i + 1];
				int len = (d[i + 2] << 8) | d[i + 3];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					h = (d[i + 5] << 8) | d[i + 6];
					w = (d[i + 7] << 8) | d[i + 8];
					return true;
				}
				i += 2 + len;
			}
			return false;
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			m_Width = width;
			m_Height = height;
		}

		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) { return new RenderTexture(width, height, depthBuffer, format); }

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }

		public static void ReleaseTemporary(RenderTexture temp) { }

		// nothing is drawn into it
		public bool Create() { return true; }

		public void Release() { }

		public void DiscardContents(bool discardColor, bool discardDepth) { }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		// No shader assets here: a named placeholder (the same object for the same name).
		public static Shader Find(string name)
		{
			Shader s;
			if (!s_Shaders.TryGetValue(name, out s) || s.m_Destroyed)
			{
				s = new Shader();
				s.name = name;
				s_Shaders[name] = s;
			}
			return s;
		}

		public bool isSupported { get { return true; } }

		// nothing renders here
		public static void SetGlobalFloat(string propertyName, float value) { }

		public static void SetGlobalVector(string propertyName, Vector4 vec) { }
	}

	public class Material : Object
	{
		Shader m_Shader;
		readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();

		public Material(Shader shader)
		{
			m_Shader = shader;
			renderQueue = 2000;
		}

		public Material(Material source)
		{
			m_Shader = source.m_Shader;
			renderQueue = source.renderQueue;
			name = source.name;
			foreach (KeyValuePair<string, object> p in source.m_Props)
				m_Props[p.Key] = p.Value;
		}

		public Shader shader { get { return m_Shader; } }

		public int renderQueue { get; set; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetColor(string propertyName, Color color) { m_Props[propertyName] = color; }

		// _Color starts white, as in the engine's shaders
		public Color GetColor(string propertyName)
		{
			object v;
			return m_Props.TryGetValue(propertyName, out v) && v is Color ? (Color)v : (propertyName == "_Color" ? Color.white : new Color(0f, 0f, 0f, 0f));
		}

		public void SetFloat(string propertyName, float value) { m_Props[propertyName] = value; }

		public float GetFloat(string propertyName)
		{
			object v;
			return m_Props.TryGetValue(propertyName, out v) && v is float ? (float)v : 0f;
		}

		public void SetTexture(string propertyName, Texture texture) { m_Props[propertyName] = texture; }

		public Texture GetTexture(string propertyName)
		{
			object v;
			return m_Props.TryGetValue(propertyName, out v) ? v as Texture : null;
		}

		public void SetVector(string propertyName, Vector4 vector) { m_Props[propertyName] = vector; }
	}

	// Nothing is drawn: the mesh keeps its vertex arrays (Renderer.bounds reads the vertices); the
	// indices go nowhere.
	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; }
		public Vector4[] tangents { get; set; }
		public Color[] colors { get; set; }
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector2[] uv2 { get; set; }
		public Vector2[] uv3 { get; set; }
		public Vector2[] uv4 { get; set; }

		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			normals = null;
			tangents = null;
			colors = null;
			uv2 = uv3 = uv4 = null;
		}

		public void SetTriangles(int[] triangles, int submesh) { }

		public void SetIndices(int[] indices, MeshTopology topology, int submesh) { }

		// Renderer.bounds computes the box from the vertices when asked
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;

		public Mesh mesh
		{
			get
			{
				if (m_Mesh == null) m_Mesh = new Mesh();
				return m_Mesh;
			}
		}
	}

	public class Renderer : Component
	{
		Material m_Material;
		Material m_SharedMaterial;

		public bool enabled { get; set; } = true;

		// The renderer's own copy of the shared material, made on first use (a blank one when none is set).
		public Material material
		{
			get
			{
				if (m_Material == null)
				{
					m_Material = m_SharedMaterial != null ? new Material(m_SharedMaterial) : new Material((Shader)null);
					m_SharedMaterial = m_Material;
				}
				return m_Material;
			}
			set { m_Material = m_SharedMaterial = value; }
		}

		public Material sharedMaterial
		{
			get { return m_SharedMaterial; }
			set { m_SharedMaterial = value; m_Material = null; }
		}

		// World-space box of the mesh beside it (a point at the position when there is none).
		public Bounds bounds
		{
			get
			{
				MeshFilter mf = GetComponent<MeshFilter>();
				Vector3[] verts = mf != null ? mf.mesh.vertices : new Vector3[0];
				if (verts.Length == 0) return new Bounds(transform.position, Vector3.zero);
				Vector3 min = transform.TransformPoint(verts[0]), max = min;
				foreach (Vector3 v in verts)
				{
					Vector3 w = transform.TransformPoint(v);
					min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
					max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	// nothing is drawn here
	public class LineRenderer : Renderer
	{
		public void SetVertexCount(int count) { }

		public void SetPosition(int index, Vector3 position) { }

		public void SetColors(Color start, Color end) { }

		public void SetWidth(float start, float end) { }
	}

	public class Camera : Behaviour
	{
		float? m_Aspect;
		float m_FieldOfView = 60f;

		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; }
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; }
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.SolidColor;
		public DepthTextureMode depthTextureMode { get; set; }
		public RenderTexture targetTexture { get; set; }

		int PixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		int PixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

		public float aspect
		{
			get { return m_Aspect ?? (PixelHeight == 0 ? 1f : (float)PixelWidth / PixelHeight); }
			set { m_Aspect = value; }
		}

		// The first enabled camera of an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Object o in Registry.FindObjects(typeof(Camera), false))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.gameObject.tag == "MainCamera") return c;
				}
				return null;
			}
		}

		// The camera being rendered: nothing renders here.
		public static Camera current { get { return null; } }

		// half extents of the view at distance z (camera space)
		Vector2 HalfSize(float z)
		{
			float h = orthographic ? orthographicSize : (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad) * z;
			return new Vector2(h * aspect, h);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Rotate(Quaternion.Inverse(transform.rotation), position - transform.position);
			Vector2 half = HalfSize(local.z);
			return new Vector3(0.5f + Mathf.Div(local.x, 2f * half.x), 0.5f + Mathf.Div(local.y, 2f * half.y), local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector2 half = HalfSize(position.z);
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * half.x, (position.y - 0.5f) * 2f * half.y, position.z);
			return transform.position + Quaternion.Rotate(transform.rotation, local);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * PixelWidth, v.y * PixelHeight, v.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(Mathf.Div(position.x, PixelWidth), Mathf.Div(position.y, PixelHeight), position.z);
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return orthographic ? new Ray(near, transform.forward) : new Ray(near, near - transform.position);
		}

		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

		// the settings of the other camera, and its placement
		public void CopyFrom(Camera other)
		{
			Registry.CopyFields(other, this, null);
			gameObject.layer = other.gameObject.layer;
			transform.position = other.transform.position;
			transform.rotation = other.transform.rotation;
		}

		// nothing is drawn here
		public void Render() { }

		public void SetReplacementShader(Shader shader, string replacementTag) { }
	}

	// nothing is drawn here
	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
	}

	public struct CharacterInfo
	{
	}

	// No font assets here: a font with no glyphs.
	public class Font : Object
	{
		public bool dynamic { get { return false; } }

		public bool GetCharacterInfo(char ch, out CharacterInfo info)
		{
			info = new CharacterInfo();
			return false;
		}

		public void RequestCharactersInTexture(string characters) { }
	}

	// Copies between render textures: nothing is drawn here.
	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }

		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	// Editor drawing: nothing to draw on.
	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawLine(Vector3 from, Vector3 to) { }

		public static void DrawCube(Vector3 center, Vector3 size) { }

		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public static class GeometryUtility
	{
		// left, right, bottom, top, near, far; normals point inside.
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			float n = camera.nearClipPlane, f = camera.farClipPlane;
			Vector3 n00 = camera.ViewportToWorldPoint(new Vector3(0f, 0f, n)), n10 = camera.ViewportToWorldPoint(new Vector3(1f, 0f, n));
			Vector3 n01 = camera.ViewportToWorldPoint(new Vector3(0f, 1f, n)), n11 = camera.ViewportToWorldPoint(new Vector3(1f, 1f, n));
			Vector3 f00 = camera.ViewportToWorldPoint(new Vector3(0f, 0f, f)), f10 = camera.ViewportToWorldPoint(new Vector3(1f, 0f, f));
			Vector3 f01 = camera.ViewportToWorldPoint(new Vector3(0f, 1f, f));
			Vector3 fwd = camera.transform.forward;
			return new Plane[]
			{
				FromPoints(n00, f00, n01),
				FromPoints(n10, n11, f10),
				FromPoints(n00, n10, f00),
				FromPoints(n01, f01, n11),
				new Plane(fwd, n00),
				new Plane(-fwd, f00),
			};
		}

		static Plane FromPoints(Vector3 a, Vector3 b, Vector3 c) { return new Plane(Vector3.Cross(b - a, c - a), a); }

		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (Plane p in planes)
			{
				Vector3 e = bounds.extents;
				float r = Math.Abs(p.normal.x) * e.x + Math.Abs(p.normal.y) * e.y + Math.Abs(p.normal.z) * e.z;
				if (p.GetDistanceToPoint(bounds.center) + r < 0f) return false;
			}
			return true;
		}
	}

	// nothing is drawn here
	public class ParticleSystem : Component
	{
		public void Play() { }

		public void Stop() { }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
	}

	public struct RaycastHit
	{
		public Collider collider { get; }
	}

	// There is no physics scene here: rays hit nothing.
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public struct LayerMask
	{
		// The engine's built-in layers; the project's own layers come from a settings asset that is not
		// here, so each new name takes the next free user layer (8..31), the same one every time.
		static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
		};

		public static int NameToLayer(string layerName)
		{
			lock (s_Layers)
			{
				int layer;
				if (s_Layers.TryGetValue(layerName, out layer)) return layer;
				layer = 8 + s_Layers.Count - 5;
				if (layer > 31) return -1;
				s_Layers[layerName] = layer;
				return layer;
			}
		}
	}

	// No sound assets here: a blank clip.
	public class AudioClip : Object
	{
		public float length { get; }
	}

	// No sound device here: the source keeps its settings and plays nothing.
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float spatialBlend { get; set; }
		public float volume { get; set; } = 1f;

		public void Play() { }

		public void Stop() { }
	}

	public class AudioListener : Behaviour
	{
	}
}
