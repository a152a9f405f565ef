/*
 * Logs the inspector coordinates after a 12-character geohash encode and decode, then logs the
 * tile q/r at the given zoom. updateTile stores a texture and shows it on the plane's material
 * when a plane is assigned.
 */
using UnityEngine;

using SOLDERA.Map.Utils;

public class MapTileTest : MonoBehaviour
{
	public Texture2D 	texture;
	public GameObject 	plane;

	public int   zoom = 15;
	public double lat = 48.8567;
	public double lng = 2.35084;

	void Start()
	{
		string geoString = sharonjl.utils.Geohash.Encode(lat, lng, 12);
		Debug.Log( geoString );

		double[] lnglat = sharonjl.utils.Geohash.Decode(geoString);
		Debug.Log( lnglat[ 0 ] + " " + lnglat[ 1 ] );

		TileCoordQr qr = LngLatConvert.lngLatToQr( zoom, lng, lat );
		Debug.Log( qr.q + " " + qr.r );
	}

	private void  updateTile(Texture2D texture)
	{
		this.texture = texture;
		if( plane != null )
		{
			plane.GetComponent<UnityEngine.Renderer>().material.mainTexture = texture;
		}
	}
}
