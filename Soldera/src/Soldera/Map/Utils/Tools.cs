/*
 * Collects static helpers. It copies text to the system clipboard through TextEditor, optionally
 * with tags stripped. It builds triangle index arrays for quads, and computes NGUI atlas sprite
 * UVs in the vertex order those indices expect. It provides a modulo that is never negative and
 * unclamped lerps, and it finds, or creates on the map managers object, single MonoBehaviour
 * instances and components.
 */
using UnityEngine;
using UnityEngine.Assertions;
using SOLDERA.Map.Managers;
using System.Text.RegularExpressions;

namespace SOLDERA.Map.Utils
{
	/// <summary>
	/// 
	/// Contains the methods adding capacity lacking in Unity
	/// 
	/// </summary>
	public static class Tools
	{
		/// <summary>
		/// One quad as two triangles, (0, 1, 2) and (1, 3, 2), sharing the edge from vertex 1 to
		/// vertex 2.
		/// </summary>
		public static readonly int[] quadIndices = {0, 1, 2, 1, 3, 2};
		
		/// <summary>
		/// Copy a text into the clipboard
		/// </summary>
		public static void CopyToClipboard(string text, bool stripTags = false)
		{
			if (stripTags)
			{
				// The non-greedy pattern removes each tag on its own, so "<b>hi</b>" becomes "hi".
				text = Regex.Replace(text, "<.*?>", string.Empty);
			}
			
			TextEditor t = new TextEditor();
			t.content = new GUIContent(text);
			t.SelectAll();
			t.Copy();
		}
		
		public static int[] getQuadIndices(int offset)
		{
			// Offset 8 gives 8, 9, 10, 9, 11, 10.
			return new int[] {
								offset,
								offset + 1,
								offset + 2,
								offset + 1,
								offset + 3,
								offset + 2
							};
		}
		
		public static int[] createMultipleQuadsIndices(int quadNumber)
		{
			// Six indices per quad, and each quad's vertex base advances by 4. Two quads give
			// 0,1,2,1,3,2,4,5,6,5,7,6, and zero quads give an empty array.
			int[] triangles = new int[quadNumber * 6];
			
			int t = 0;
			int i = 0;
			for (int k = 0; k < quadNumber; k++)
			{
				triangles[t] = i;
				triangles[t+1] = i+1;
				triangles[t+2] = i+2;
				triangles[t+3] = i+1;
				triangles[t+4] = i+3;
				triangles[t+5] = i+2;
				
				t += 6;
				
				i += 4;
			}
			
			return triangles;
		}
		
		/// <summary>
		/// 
		/// Utility properties and methods for the NGUI widgets
		/// 
		/// </summary>
		
		public static Vector2[] defaultUvs
		{
			get
			{
				// A new array on every read, so GetSpriteUv can fill it in without affecting other
				// callers.
				return new Vector2[] { Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero };
			}
		}
		
		public static Vector2[] GetSpriteUv(UIAtlas atlas, string spriteName)
		{
			if (atlas == null)
			{
				return defaultUvs;
			}
			
			
			UISpriteData sprite = atlas.GetSprite(spriteName);
			
			
			// A null atlas or an unknown sprite name yields four zero UVs.
			if (sprite == null)
			{
				return defaultUvs;
			}
			
			Vector2[] uvs = defaultUvs;
			
			float txWidth = 1f / atlas.texture.width;
			float txHeight = 1f / atlas.texture.height;
			
			float xMin = sprite.x;
			float yMin = sprite.y;
			float width = sprite.width; 
			float height = sprite.height; 
			
			// Sprite pixels count down from the top of the atlas, so y is flipped. In order the
			// corners are bottom-left, top-left, bottom-right and top-right. For a 64×64 sprite at
			// (0, 0) in a 256×256 atlas: (0, 0.75), (0, 1), (0.25, 0.75), (0.25, 1).
			uvs[0].x = xMin * txWidth;
			uvs[0].y = 1 - (yMin + height) * txHeight;
			uvs[1].x = xMin * txWidth;
			uvs[1].y = 1 - (yMin) * txHeight;
			uvs[2].x = (xMin + width) * txWidth;
			uvs[2].y = 1 - (yMin + height) * txHeight;
			uvs[3].x = (xMin + width) * txWidth;
			uvs[3].y = 1 - (yMin) * txHeight;

			return uvs;
		}
		
		/// <summary>
		/// 
		/// Math functions.
		/// 
		/// </summary>
		
		public static int mod(int a, int b)
		{
			// Keeps negative inputs in [0, b): mod(-1, 4) = ((-1) + 4) % 4 = 3. A b of 0 throws
			// DivideByZeroException.
			return a >= 0 ? a % b : ((a % b) + b) % b;
		}
		
		public static Vector2 LerpUnclampedVector2(Vector2 a, Vector2 b, float t)
		{
		    // t is not clamped; t = 2 lands as far past b as b is from a.
		    return a + (b - a) * t;
		}
		
		public static Vector3 LerpUnclampedVector3(Vector3 a, Vector3 b, float t)
		{
		    return a + (b - a) * t;
		}
		
		public static Vector4 LerpUnclampedVector4(Vector4 a, Vector4 b, float t)
		{
			return a + (b - a) * t;
		}
		
		public static float LerpUnclampedFloat(float a, float b, float t)
		{
		    return a + (b - a) * t;
		}
		
		/// <summary>
		/// 
		/// Unity Components.
		/// 
		/// </summary>
		
		public static void getMonoBehaviourInstance<T>(ref T instance) where T : MonoBehaviour
		{
			// With the constraint to MonoBehaviour, Unity's equality applies, so a destroyed
			// instance counts as null and is looked up again. If no instance is found and the map
			// managers object is missing, the reference stays null.
			if (null == instance)
			{
				instance = Object.FindObjectOfType<T>();
				
				if (null == instance &&
					MapManagerProvider.MapManagers != null)
				{
					instance = MapManagerProvider.MapManagers.AddComponent<T>();
				}
			}
		}
		
		public static T getMonoBehaviourInstance<T>(T instance) where T : MonoBehaviour
		{
			if (null == instance)
			{
				instance = Object.FindObjectOfType<T>();
				
				if (null == instance &&
					MapManagerProvider.MapManagers != null)
				{
					instance = MapManagerProvider.MapManagers.AddComponent<T>();
				}
			}
			
			return instance;
		}
		
		public static T getOrAddComponent<T>(this GameObject gameObject) where T : Component
		{
			T component = gameObject.GetComponent<T>();
			
			if (component == null)
			{
				component = gameObject.AddComponent<T>();
			}
			
			return component;
		}
		
		public static GameObject FindInChildren(GameObject gameObject, string name)
		{
			// The search covers gameObject itself and its active descendants, and returns the
			// first name match.
			foreach (Transform t in gameObject.GetComponentsInChildren<Transform>())
			{
				if (t.name == name)
					return t.gameObject;
			}
			
			return null;
		}
		
		public static bool Approximately(Vector3 a, Vector3 b)
		{
			// Each axis is compared on its own with Mathf.Approximately.
			return Mathf.Approximately(a.x, b.x) && Mathf.Approximately(a.y, b.y) && Mathf.Approximately(a.z, b.z);
		}
	}
}
