/*
 * Draws a frame-shaped mesh around each given widget and keeps a screen-sized background object
 * active while at least one widget is highlighted. HighlightWidgets destroys the previous frames,
 * then addQuad builds one child object per non-null widget using createMesh's 3x3-cell mesh. The
 * main material is loaded once into a static field that all instances share, and the UI camera is
 * looked up lazily for scaling.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLDERA.Utility;
using SOLDERA.Primitive;
using SOLDERA.Map.Utils;

namespace SOLDERA.Map.UI
{
	public class UI_Highlighter : I_UI_HighlighterProvider
	{
		public static Material HighlightMainMaterial = null;
		public static Material HighlightDialogMaterial;
		public static Material HighlightModalMaterial;
		
		public const int DefaultHighlightSize = 64;
		
		private Material HighlightBgMaterial;

		private UIWidget[] highlightedWidgets;
		private List<GameObject> highlights = new List<GameObject>();
		
		/// <summary>
		/// Never null: until widgets are highlighted it returns a new empty array.
		/// </summary>
		public UIWidget[] HighlightedWidgets
		{
			get
			{
				return highlightedWidgets == null? new UIWidget[0] : highlightedWidgets;
			}
		}
		
		private GameObject modalBg;

		public bool Enabled
		{
			get
			{
				return modalBg.activeSelf;
			}
			set
			{
				modalBg.SetActive(value);
			}
		}
		
		/// <summary>
		/// Puts the object on the UI layer and scales it to the screen, then loads the shared
		/// material only if the static field is still null.
		/// </summary>
		public UI_Highlighter(GameObject gameObjectHandler)
		{
			modalBg = gameObjectHandler;
			modalBg.layer = LayerMask.NameToLayer("UI");
			resize();
			if(HighlightMainMaterial == null)
			{
				HighlightMainMaterial = (Material)GameObject.Instantiate(Resources.Load<Material>("UI/UI_HighlighterMaterial"));
			}
		}
		
		/// <summary>
		/// A null array counts as empty, so every frame is removed and the background is turned
		/// off. A non-empty array turns the background on even if some entries are null and get no
		/// frame.
		/// </summary>
		public void HighlightWidgets(UIWidget[] highlightedWidgets, int highlightSize = DefaultHighlightSize)
		{
			highlightedWidgets = highlightedWidgets == null ? new UIWidget[0] : highlightedWidgets;
			
			this.highlightedWidgets = highlightedWidgets;
			
			for(int i = 0; i < highlights.Count; i++)
			{
				if (highlights[i] != null)
				{
					GameObject.Destroy(highlights[i].gameObject);
				}
			}
			
			highlights.Clear();
			
			for(int i = 0; i < this.highlightedWidgets.Length; i++)
			{
				addQuad(this.highlightedWidgets[i], highlightSize);
			}
			
			modalBg.gameObject.SetActive(this.highlightedWidgets.Length > 0);
		}
		
		public void StopHighlights()
		{
			HighlightWidgets(null, DefaultHighlightSize);
		}
		
		private Camera __camera;

		private Camera uiCamera
		{
			get
			{
				if (null != __camera)
				{
					return __camera;
				}
				return __camera = NGUIUtility.GetInstance().GetCamera();
			}   
		}
		
		private void resize()
		{
			NGUIUtility uiUtility = NGUIUtility.GetInstance();
			if(uiUtility == null)
			{
				return;
			}
			
			Size size = uiUtility.GetScreenSize();
			// The scale is the screen size times the x scale of the UI camera's parent: 1280 by
			// 720 with a parent scale of 0.0025 gives 3.2 by 1.8.
			modalBg.transform.localScale = new Vector3(size.width, size.height, 1) * uiCamera.transform.parent.localScale.x;
		}
		
		/// <summary>
		/// The frame reaches highlightSize beyond each side of the widget. Its render queue sits
		/// 100 above the widget's material, and a widget with no material gets a fixed queue. After
		/// parenting, the scale is reset to one so the frame follows the widget's own transform.
		/// </summary>
		private void addQuad(UIWidget widget, int highlightSize)
		{
			if(widget == null)
			{
				return;
			}
			GameObject obj = new GameObject();
			
			MeshFilter filter = obj.getOrAddComponent<MeshFilter>();
			
			createMesh(filter.mesh, widget.width, widget.height, highlightSize, new float[]{0, 0.425f, 0.572f, 1});
			
			obj.transform.localScale = Vector3.one * uiCamera.transform.parent.localScale.x;
			
			MeshRenderer rndr = obj.getOrAddComponent<MeshRenderer>();
			rndr.material = HighlightMainMaterial;
			
			obj.name = widget.name + " - highlight";
			
			obj.layer = widget.gameObject.layer;
			
			if(widget.material == null)
			{
				rndr.material.renderQueue = 0x3FFFFFFF;
			}
			else
			{
				rndr.material.renderQueue = widget.material.renderQueue + 100;
			}
			
			// attach it to the widget's transform
			obj.transform.parent = widget.transform;
			
			obj.transform.localPosition = Vector3.forward * -1;
			
			// important for integration in tweens, panels and such
			obj.transform.localScale = Vector3.one;
			
			GameObject.Destroy(obj.GetComponent<Collider>());
			
			highlights.Add(obj);
		}
		
		private void intercept(UIWidget widget)
		{
			if(widget != null)
			{
				Debug.Log("GOT CLICK FROM " + widget.name);
			}
			else
			{
				Debug.Log("Intercept: no widget");
			}
		}


		/// <summary>
		/// Flattens a 4x4 grid coordinate into an index, so xy(1, 2) is 1 + 8 = 9.
		/// </summary>
		private int xy(int x, int y)
		{
			return x + (y << 2);
		}
		
		// 0|1|2|3
		// x_y
		// 4|5|6|7
		// |_|_|_|
		// 8|9|-|-
		// -|-|-|-
		// -|-|-|-
		private void createMesh(Mesh mesh, float width, float height, float padding, float[] uvsArray)
		{
			// Columns sit at -halfWidth - padding, -halfWidth, halfWidth and halfWidth + padding,
			// and rows follow the same pattern on height. Width 100, height 40 and padding 64 give
			// x values -114, -50, 50, 114 and y values -84, -20, 20, 84.
			mesh.Clear();
			
			float halfWidth = width * 0.5f, halfHeight = height * 0.5f;
			
			//init verts
			Vector3[] verts = new Vector3[16];
			Vector2[] uvs = new Vector2[16];
			int[] tris = new int[6 * 9];

			verts[xy(0, 0)] = new Vector3(-halfWidth - padding, -halfHeight - padding, 0);
			verts[xy(0, 1)] = new Vector3(-halfWidth - padding , -halfHeight       , 0);
			verts[xy(0, 2)] = new Vector3(-halfWidth - padding ,  halfHeight       , 0);
			verts[xy(0, 3)] = new Vector3(-halfWidth - padding ,  halfHeight + padding, 0);
			
			verts[xy(1, 0)] = new Vector3(-halfWidth     , -halfHeight - padding, 0);
			verts[xy(1, 1)] = new Vector3(-halfWidth     , -halfHeight       , 0);
			verts[xy(1, 2)] = new Vector3(-halfWidth     ,  halfHeight       , 0);
			verts[xy(1, 3)] = new Vector3(-halfWidth     ,  halfHeight + padding, 0);
			
			verts[xy(2, 0)] = new Vector3(halfWidth       , -halfHeight - padding, 0);
			verts[xy(2, 1)] = new Vector3(halfWidth       , -halfHeight       , 0);
			verts[xy(2, 2)] = new Vector3(halfWidth       ,  halfHeight       , 0);
			verts[xy(2, 3)] = new Vector3(halfWidth       ,  halfHeight + padding, 0);
			
			verts[xy(3, 0)] = new Vector3( halfWidth + padding, -halfHeight - padding, 0);
			verts[xy(3, 1)] = new Vector3( halfWidth + padding, -halfHeight       , 0);
			verts[xy(3, 2)] = new Vector3( halfWidth + padding,  halfHeight       , 0);
			verts[xy(3, 3)] = new Vector3( halfWidth + padding,  halfHeight + padding, 0);
			
			//fill uv
			for(int i = 0; i < 4; i++)
			{
				for(int j = 0; j < 4; j++)
				{
					// Each vertex takes its column's and its row's uvsArray entry, so the four
					// values split the texture the same way the vertices split the frame.
					uvs[xy(i, j)] = new Vector2(uvsArray[i], uvsArray[j]);
				}
			}
			
			//fill tris
			int idx = 0;
			for(int j = 0; j < 3; j++)
			{
				int baseIndex = j * 4;
				for(int i = 0; i < 3; i++)
				{
					// Each of the nine cells, the centre one included, becomes two triangles built
					// from corner ii, the next row ii + 4 and the next column ii + 1. For ii = 0
					// these are 0, 4, 1 and 1, 4, 5, and the nine cells fill all 54 indices.
					int ii = baseIndex + i;
					tris[idx + 0] = ii;
					tris[idx + 1] = ii + 4;
					tris[idx + 2] = ii + 1;
					tris[idx + 3] = ii + 1;
					tris[idx + 4] = ii + 4;
					tris[idx + 5] = ii + 5;
					idx += 6;
				}
			}
			
			mesh.vertices = verts;
			mesh.uv = uvs;
			mesh.SetTriangles(tris, 0);
		}
	}	
}
