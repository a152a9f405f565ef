/*
 * Callbacks for tile selection, deselection, movement, placement and restore, and for tap, pan and
 * pinch gestures on a tile layer.
 */
using UnityEngine;

namespace SOLDERA.Tile {
	public interface TileLayerListener{

		void OnSelectTile(Tile tile);
		/// <summary>
		/// Deselection also passes a second Tile, named select.
		/// </summary>
		void OnDeselectTile(Tile tile, Tile select);
		
		void OnMoveTile(Tile tile);
		void OnPlaceTile(Tile tile);
		void OnRestoreTile( Tile tile );
		
		void OnTapTileLayer(TileLayer tileLayer, Vector3 position);
		void OnPanTileLayer(TileLayer tileLayer, Vector3 position);
		void OnPinchTileLayer(TileLayer tileLayer, Vector3 position, float scale);
	}

}
