using UnityEngine;

namespace SOLDERA.Map
{
    /// <summary>
    /// Editor gizmos for the map camera.
    /// </summary>
    public static class SolderaCameraDebug
    {
        /// <summary>
        /// Outlines a map-plane rect, its x on world x and its y on world z.
        /// </summary>
        public static void drawRect(Rect rect, Color color)
        {
            Gizmos.color = color;
            Gizmos.DrawLine(new Vector3(rect.xMin, 0, rect.yMin), new Vector3(rect.xMax, 0, rect.yMin));
            Gizmos.DrawLine(new Vector3(rect.xMax, 0, rect.yMin), new Vector3(rect.xMax, 0, rect.yMax));
            Gizmos.DrawLine(new Vector3(rect.xMax, 0, rect.yMax), new Vector3(rect.xMin, 0, rect.yMax));
            Gizmos.DrawLine(new Vector3(rect.xMin, 0, rect.yMax), new Vector3(rect.xMin, 0, rect.yMin));
        }
    }
}
