/*
 * Numeric constants for the world map: Earth radius and circumference in meters, the standard zoom
 * level, territory grid sizes and degree/radian factors.
 */
using UnityEngine;
using System;

namespace SOLDERA.Map {
	public static class MapConstants {
		public const double EARTH_RADIUS_METERS = 6378137;
		public const double HALF_EARTH_CIRCUMFERENCE = 20037508.342789244; // Pi * EARTH_RADIUS_METERS
		public const double EARTH_CIRCUMFERENCE = 40075016.68557849;       // Pi * EARTH_RADIUS_METERS * 2
		public const int    STANDARD_ZOOM_LEVEL = 17;

		public static readonly double SQRT3 = Math.Sqrt (3);

		public const int TERRITORIES_COUNT_X = 262144;
		/// <summary>
		/// The X count divided by 1.5/√3 (about 0.866) and floored, so the grid has more rows than
		/// columns.
		/// </summary>
		public static readonly int TERRITORIES_COUNT_Y = Convert.ToInt32(Math.Floor(Convert.ToDouble(TERRITORIES_COUNT_X)/(1.5/SQRT3)));
		
		/// <summary>
		/// 131072 is 2^17, so this evaluates to 2.0.
		/// </summary>
		public static readonly double TERRITORIES_CONTAINED_IN_A_TILE_WIDTH_AT_STANDARD_ZOOM_LEVEL = Convert.ToDouble(TERRITORIES_COUNT_X) / Convert.ToDouble(131072);

		public const double Deg2Rad = Math.PI/180;
		public const double Rad2Deg = 180/Math.PI;
	}
}
