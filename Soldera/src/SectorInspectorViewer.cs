/*
 * Fetches the map's sector layer on first read and caches it. While no map instance exists it
 * stays null and is fetched again on each read.
 */
using UnityEngine;

using SOLDERA.Map;

public class SectorInspectorViewer : MonoBehaviour {
	private MapLayerSectors _sectorLayer;
	public MapLayerSectors SectorLayer
	{
		get
		{
			if (_sectorLayer == null &&
				SOLDERA.Map.Map.Instance != null)
			{
				_sectorLayer = SOLDERA.Map.Map.Instance.getLayer<MapLayerSectors>();
			}
			
			return _sectorLayer;
		}
	}
}
