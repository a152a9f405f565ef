/*
 * Adds a named layer's bit to a camera's culling mask, and tests whether a layer index's bit is
 * set.
 */
using UnityEngine;

namespace SOLDERA.Utility
{
	/// <summary>
	/// Culling-mask helpers by layer.
	/// </summary>
	public static class CameraExtensions
	{
		public static void LayerCullingShow(this Camera camera, string layerName)
		{
			camera.cullingMask |= 1 << LayerMask.NameToLayer(layerName);
		}

		public static bool LayerCullingIncludes(this Camera camera, int layer)
		{
			return (camera.cullingMask & (1 << layer)) != 0;
		}
	}
}
