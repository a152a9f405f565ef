/*
 * Abstract base for map layers: it binds each layer to the Map singleton and declares the init,
 * update and destroy cycle that subclasses implement. GetOffset reduces the map's combined offset
 * to a repeating tile phase.
 */
using UnityEngine;
using Com.NordeVo.Core.Event;

namespace SOLDERA.Map
{
	public abstract class MapLayer : EventDispatcher
	{	
		public const int defaultZoom = 17;
		public float DefaultZoomLevel = defaultZoom;
		
		public const int zoomMin = 1;
		public const int zoomMax = 17;

		/** cos(pi/6). */
		public static readonly float sqrt3div2 = Mathf.Sqrt(3.0f) / 2;
		
		protected MapLayer ()
		{
			ZZMap = Map.Instance;
		}
		
		public virtual void drawGizmos ()
		{
			return;
		}

		/// <summary>
		/// Folds the summed offset into one hex cell: x modulo scale and z modulo the row pitch
		/// sqrt3div2*scale. With scale 1, x 2.5 gives 0.5. The C# % operator keeps the sign, so
		/// negative offsets stay negative.
		/// </summary>
		protected Vector3 GetOffset(float scale = 1f)
		{
			Vector3 offset = ZZMap.offsetFromInitialLocation + ZZMap.worldOffset;
			offset.x = offset.x % scale;
			offset.y = 1f;
			offset.z = offset.z % (sqrt3div2 * scale);			
			return offset;
		}
		
		public abstract void init();
		
		public abstract void update();

		public abstract void destroy();
		
		protected Map ZZMap;

		public Transform transform;
	}	
}
