/*
 * Precomputes values for one zoom level: a tilesAmount of 2^zoom, a tile size and switch value of
 * 2^(17 - zoom), and the starting tile offset from initialGeoloc.LngLatToOsm.
 */
using SOLDERA.Map.Managers;
using System;
using UnityEngine;

namespace SOLDERA.Map.Utils
{
	public class ZoomLevelInfo
	{
		public ZoomLevelInfo(int zoom, TileCoordQr initialGeoloc)
		{	
			this.zoom = zoom;
			tileSize = getTileSize(zoom);
			tilesAmount = (int) Math.Pow(2, zoom);
			
			zoomSwitch = getZoomSwitchValue(zoom);
			
			qrOffset = initialGeoloc.LngLatToOsm(zoom);
		}
		
		public int zoom
		{
			get; private set;
		}
		
		public float tileSize
		{
			get; private set;
		}
		
		public int tilesAmount
		{
			get; private set;
		}
		
		public TileCoordQr qrOffset
		{
			get; private set;
		}
		
		public float zoomSwitch
		{
			get; private set;
		}
		
		public static float getZoomSwitchValue(int zoom)
		{
			return Mathf.Pow(2, 17 - zoom);
		}
		
		public static int getTileSize(int zoomLevel)
		{
			// Above zoom 17 the integer cast truncates: zoom 18 gives a size of 0, while the
			// switch value is 0.5.
			return (int)Mathf.Pow(2, 17 - zoomLevel);
		}
	}
}
