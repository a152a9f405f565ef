using UnityEngine;


namespace SOLDERA.Graphics.Utils
{
	/// <summary>
	/// Graphics utils.
	/// </summary>
	public class GraphicsUtils : MonoBehaviour
	{	
		public GraphicsUtils ()
		{
			
		}		
		
		/// <summary>
		/// Determines whether the specified game object is visible in the frustum.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the game object's renderer bounds are inside the frustum; otherwise, <c>false</c>.
		/// </returns>
		/// <param name='go'>
		/// The game object to test.
		/// </param>
		/// <param name='frustum'>
		/// The frustum planes; computed from the camera when null.
		/// </param>
		/// <param name='cam'>
		/// The camera used to compute the frustum planes.
		/// </param>
		public static bool IsVisibleInFrustum(GameObject go, Plane[] frustum, Camera cam) 
		{
			if(go == null) 
			{
				return false;
			}			
			
			if(frustum == null) 
			{
				// cam is only used when frustum is null. Passing precomputed planes avoids
				// recomputing them per object.
				frustum = GeometryUtility.CalculateFrustumPlanes(cam);
			}
			
			// Throws if go has no Renderer. Bounds are world-space, so a partly visible object
			// counts as visible.
			return GeometryUtility.TestPlanesAABB(frustum, go.GetComponent<Renderer>().bounds);
		}
		
		// Use this for initialization
		void Start ()
		{
		}
		
		// Update is called once per frame
		void Update ()
		{
		}
	}
}
