// Stand-in for sharonjl's Geohash utility: encodes a latitude/longitude to a base-32 geohash and decodes it back.
using System.Text;

namespace sharonjl.utils
{
	public static class Geohash
	{
		private const string Base32 = "0123456789bcdefghjkmnpqrstuvwxyz";

		/// <summary>
		/// Each character holds 5 bits; the bits halve the longitude and latitude ranges in turn,
		/// longitude first.
		/// </summary>
		public static string Encode(double latitude, double longitude, int precision) {
			double[] lat = { -90.0, 90.0 };
			double[] lng = { -180.0, 180.0 };
			StringBuilder hash = new StringBuilder();
			bool isLng = true;
			int bits = 0;
			int ch = 0;
			while (hash.Length < precision) {
				double[] range = isLng ? lng : lat;
				double value = isLng ? longitude : latitude;
				double mid = (range[0] + range[1]) / 2;
				ch <<= 1;
				if (value >= mid) {
					ch |= 1;
					range[0] = mid;
				} else {
					range[1] = mid;
				}
				isLng = !isLng;
				if (++bits == 5) {
					hash.Append(Base32[ch]);
					bits = 0;
					ch = 0;
				}
			}
			return hash.ToString();
		}

		/// <summary>
		/// Returns the centre of the hash's cell as { latitude, longitude }.
		/// </summary>
		public static double[] Decode(string geohash) {
			double[] lat = { -90.0, 90.0 };
			double[] lng = { -180.0, 180.0 };
			bool isLng = true;
			foreach (char c in geohash) {
				int cd = Base32.IndexOf(c);
				for (int mask = 16; mask != 0; mask >>= 1) {
					double[] range = isLng ? lng : lat;
					double mid = (range[0] + range[1]) / 2;
					if ((cd & mask) != 0) {
						range[0] = mid;
					} else {
						range[1] = mid;
					}
					isLng = !isLng;
				}
			}
			return new double[] { (lat[0] + lat[1]) / 2, (lng[0] + lng[1]) / 2 };
		}
	}
}
