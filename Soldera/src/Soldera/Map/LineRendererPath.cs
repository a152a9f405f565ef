/*
 * Adds a two-vertex LineRenderer on Awake, colored from yellow to red with width 0.2. DrawPath
 * later places both vertices at fixed coordinates whose depth is the main camera's far clip
 * distance.
 */
using UnityEngine;

namespace SOLDERA.Map
{
	public class LineRendererPath : MonoBehaviour {
	
		private Color color1 = Color.yellow;
		
		private Color color2 = Color.red;
		
			public LineRendererPath ()
			{
			}
		
		public void DrawPath(Territory startTerritory, Territory endTerritory)
		{

			Vector3 lineStart = new Vector3(0f, 0.3f, Camera.main.farClipPlane);
			Vector3 lineEnd = new Vector3(0.5f, 0.5f, Camera.main.farClipPlane);
			
			// Finds the renderer Awake added; if none is present the call does nothing.
			LineRenderer lineRenderer = GetComponent<LineRenderer>();
			
        	// Positions 0 and 1 are set; Awake sets 2 vertices, so every vertex is
        	// covered.
        	if (lineRenderer != null)
			{
				lineRenderer.SetPosition(0, lineStart);
				lineRenderer.SetPosition(1, lineEnd);
			}

		}
		
		void Awake()
		{
			LineRenderer lineRenderer = gameObject.AddComponent<LineRenderer>();
			lineRenderer.material = new Material(Shader.Find("NordeVo/Unlit/Transparent"));
			
			lineRenderer.SetColors(color1, color2);
			lineRenderer.SetWidth(0.2F, 0.2F);
			lineRenderer.SetVertexCount(2);
			
		}
		
	}
}
