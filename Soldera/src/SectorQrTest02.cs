/*
 * Draws a visual check of tile-to-sector conversion. Each tile of a 150 × 150 grid is coloured by
 * the sector it falls in, cycling a 4 × 2 palette, and a 5 × 5 block of sector positions is marked
 * with large white cubes. Awake computes every colour and position once and pauses the editor;
 * OnDrawGizmos only redraws the stored arrays.
 */
using UnityEngine;
using SOLDERA.Map.Utils;

public class SectorQrTest02 : MonoBehaviour {
	
	struct TestInfo {
		public Color color;
		public Vector3 position;
	}
	
	const int size = 150;
	const int sectorSize = 5;
	
	TestInfo[,] grid = new TestInfo[size, size];
	
	Color[,] sectorColors = new Color[4, 2];
	
	TestInfo[,] sectorGrid = new TestInfo[sectorSize, sectorSize];
	
	// Use this for initialization
	void Awake () {
        MapCoordConvert.OddQ.DEV_Test();
		
		sectorColors[0, 0] = Color.red;
		sectorColors[1, 0] = Color.yellow;
		sectorColors[2, 0] = Color.green;
		sectorColors[3, 0] = Color.blue;
		sectorColors[0, 1] = Color.cyan;
		sectorColors[1, 1] = Color.magenta;
		sectorColors[2, 1] = Color.grey;
		sectorColors[3, 1] = Color.black;
		
		for (int x = 0; x < size; x++) {
			for (int y = 0; y < size; y++) {
				TileCoordQr tileQr = new TileCoordQr (x, y);
				// Sector q picks the palette column modulo 4 and r the row modulo 2; the offsets
				// keep small negatives in range, e.g. q = -1 gives column 3 and r = -1 row 1.
				TileCoordQr sectorTileQr = (TileCoordQr)MapCoordConvert.OddQ.oddrToSectorOddq(tileQr);
				
				// 4x2 sectors of colors
				grid[x, y].color = sectorColors[(sectorTileQr.q + 4) % 4, (sectorTileQr.r + 2) % 2];
				grid[x, y].position = MapCoordConvert.oddrToWorld(tileQr);
			}
		}
		
		for (int x = 0; x < sectorSize; x++) {
			for (int y = 0; y < sectorSize; y++) {
				sectorGrid[x, y].color = Color.white;
				
                sectorGrid[x, y].position = (Vector3)MapCoordConvert.OddQ.sectorOddqToWorldDouble(new TileCoordQr(x, y));
			}
		}
		
		Debug.Break();
	}
	
	void OnDrawGizmos() {
		for (int x = 0; x < size; x++) {
			for (int y = 0; y < size; y++) {
				Gizmos.color = grid[x, y].color;
				Gizmos.DrawCube (grid[x, y].position, Vector3.one * 0.4f);
			}
		}

		for (int x = 0; x < sectorSize; x++) {
			for (int y = 0; y < sectorSize; y++) {
				Gizmos.color = sectorGrid[x, y].color;
				Gizmos.DrawCube (sectorGrid[x, y].position, Vector3.one * 2.0f);
			}
		}
	}
}
