/*
 * Holds one compile-time DPI constant, which is inlined into every use site.
 */
using UnityEngine;

namespace SOLDERA.Graphics
{
	public static class GraphicsConstants
	{
		public const float DEFAULT_DPI = 320.0f;
	}
}
