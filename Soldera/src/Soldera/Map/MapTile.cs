/*
 * Draws one recyclable quad of a map's tile grid at a given zoom and keeps its texture in step
 * with its grid position. set places the tile from a level offset plus a tile offset, builds the
 * mesh and invalidates it. Each frame, Update repositions the tile; when it leaves the screen,
 * bringInBounds jumps it by whole grid widths to the other side and invalidates it again.
 * updateTexture then fills the texture from the layer's pool, or registers the tile as the layer's
 * next requestor. Once a WWW loader is set through SetWWW, it handles the result, with one retry
 * on another server. Textures fade in through the _FadeValue shader parameter.
 */
using System;
using UnityEngine;

namespace   SOLDERA.Map
{
	using SOLDERA.Map.Utils;


	public class MapTile : MonoBehaviour
	{
		public const    string 	ErrorTexturePath = "Textures/Textures2D/CompressedBest/PureBlack";

		public TileCoordQr levelOffset {
			get;
			private set;
		}

		public TileCoordQr tileOffset {
			get;
			private set;
		}

		/// <summary>
		/// Unwrapped column, which may lie outside 0..2^zoom−1; it is wrapped only for texture
		/// lookup.
		/// </summary>
		public int x {
			get{ return levelOffset.q + tileOffset.q; }
		}

		public int y {
			get{ return levelOffset.r + tileOffset.r; }
		}

		private Map 			map;
		private MapLayerTiles	mapLayerTiles;
		private int				wrappedX;
		private int				wrappedY;

		private int 		zoomLevelTileScale;

		private Rect		localRect;
		private Rect		worldRect;
		/// <summary>
		/// Static, so one offset is shared by all tiles and subtracted in updatePosition.
		/// </summary>
		public static Vector3		globalOffset;
		private Vector3		localOffset = Vector3.zero;

		private ZoomLevelInfo zoomLevelInfo;
		public  int uID = -1;


		private float zoomLevelTileSize {
			get{ return 1 * zoomLevelTileScale; }
		}

		private int zoom {
			get{ return zoomLevelInfo.zoom; }
		}


		private Rect screenBounds {
			get{ return map.screenBounds; }
		}

		public bool isOnScreen {
			get {
				// Both rects lie in the x/z plane, with world x in Rect.x and world z in Rect.y.
				return worldRect.Overlaps (screenBounds);
			}
		}

		public bool isOnScreenLog {
			get {
				Debug.Log (name + ": " + worldRect + "\n" + screenBounds + " => " + isOnScreen);
				return isOnScreen;
			}
		}

		UnityEngine.Renderer _renderer;
		public UnityEngine.Renderer renderer {
			get {
				if( null == _renderer )
				{
					_renderer = GetComponent<UnityEngine.Renderer>();
				}
				return _renderer;
			}
		}

		private UnityEngine.Vector3[]  vertices = new Vector3[4];
		private Vector2[]    uv = new Vector2[4];
		private int[]         indices = Tools.quadIndices;


		private void  Update()
		{
			updatePosition();
			updateWorldRect();

			if (!isOnScreen) {
				bringInBounds ();
			}

			if(transition){ updateAlpha(); }
		}

		private void  LateUpdate()
		{
			if( renderer.material.mainTexture == null )
			{
				// Keeps a tile with no texture fully transparent, even in the middle of a fade.
				setAlpha( 0 );
			}
		}

		public bool isFinished()
		{
			return renderer.material.mainTexture != null && currentAlpha > 0.999f;
		}

		private int wrap(int value)
		{
			// Grid width at this zoom is 2^zoom; e.g. zoom 3 gives 8, so column 9 maps to 1.
			int w = ( int ) Mathf.Pow( 2, zoom );
											
			return Tools.mod( value, w );
		}

		private static int uidCounter = 0;

		private bool 	requiresNewTexture;

		private MeshFilter 	meshFilter;
		private MeshRenderer	meshRenderer;
		public float transitionTime = 0.5f;
		/// <summary>
		/// The helper max UV.
		/// </summary>
		private float uvMax = 0.99609375f;
		private Material defaultMaterial;
		private Material hqMaterial;

		public void UseHqShader(bool mode){
			if (!mode){
				// Copies the HQ texture back first, so turning HQ off keeps the tile's current
				// image.
				defaultMaterial.SetTexture("_MainTex",hqMaterial.GetTexture("_MainTex"));
			}
			meshRenderer.material = mode ? hqMaterial : defaultMaterial;
		}

		public void SetWWW(){
			loader 		= new WWW ( MapTileProvider.getTileTexture(zoom, wrappedX, wrappedY, fromWeb) );
			name 		+= " > set www";
		}

		private WWW loader;
		private Texture2D texture;
		private bool fromWeb;

		private MapTileProvider.TileProviderServer lastProvider;
		/// <summary>
		/// Static gate shared by all tiles: once a tile registers a request this frame, every
		/// updateTexture call returns early until the flag is set back to false.
		/// </summary>
		static public bool updatedThisFrame;

		private bool usedBackupTileProviderServer = false;

		public void updateTexture()
		{
			if(updatedThisFrame){ return; }

			wrappedX = wrap( x );
			wrappedY = wrap( y );

			// A pool hit shows the texture at full alpha at once. A miss records whether the tile
			// must come from the web and which server was current, then waits for a loader.
			if( requiresNewTexture )
			{
				texture 	= mapLayerTiles.getTextureFromPool(zoom, wrappedX, wrappedY);
				loader 		= null;
				if( texture == null )
				{
					fromWeb = 	!MapTileProvider.isOnDisk(zoom, wrappedX, wrappedY);
					lastProvider   = MapTileProvider.currentServerProvider;
					name += " > requested";
					mapLayerTiles.NextTileRequestor = this;
					updatedThisFrame = true;
				}
				else
				{
					validate( texture, "From pool: " + texture.name );
					setAlpha( 1 );
					transition = false;
				}

				requiresNewTexture = false;
			}
			else if( loader != null && loader.isDone )
			{
				if( !string.IsNullOrEmpty(loader.error) )
				{
					if(fromWeb && !usedBackupTileProviderServer)
					{
						Debug.Log(name + " => " + loader.error + "\nFrom main provider");
						// Switches only if no other tile has moved the provider since this
						// request, so several failures do not skip past servers.
						if(MapTileProvider.currentServerProvider == lastProvider)
						{
							MapTileProvider.switchToNextServer();
						}
						// Marks the retry, so a second failure falls through to the black error
						// texture.
						usedBackupTileProviderServer = true;
						name += " > requested 2";
						mapLayerTiles.NextTileRequestor = this;
						updatedThisFrame = true;
						return;
					}
					else
					{
						validate( Resources.Load<Texture2D>( ErrorTexturePath ), name + " => WWW fail\nFrom generator provider" );
					}
				}
				else
				{
					// The bytes go into the layer pool under the zoom/x/y hash; a null or error
					// texture from the pool shows the black error texture instead.
					Texture2D texture = mapLayerTiles.updateTexturePool( MapLayerTiles.toHash(zoom, wrappedX, wrappedY), loader.bytes );
					string id = "From " + ( fromWeb ? "web" : "disk" ) + ": " + ( texture != null ? texture.name : MapLayerTiles.toHash( zoom, wrappedX, wrappedY ) );
					if( texture != null && texture != mapLayerTiles.ErrorTexture )
					{
						// Web results are written to disk for later loads; disk results only
						// refresh their cache entry.
						if( fromWeb )
						{
							mapLayerTiles.saveTileToDisk( loader.bytes, MapLayerTiles.toHash( zoom, wrappedX, wrappedY ) );
						}
						else
						{
							mapLayerTiles.refreshTileInCache( texture.name );
						}
	
						validate( texture, id );
					}
					else
					{
						validate( Resources.Load<Texture2D>( ErrorTexturePath ), id + " => Pool fail");
					}
				}

				// Clearing the loader and the retry flag readies the tile for its next request.
				loader = null;
				usedBackupTileProviderServer = false;
			}
		}

		private void  updatePosition()
		{
			transform.localPosition = localOffset - globalOffset + map.offsetFromInitialLocation;
		}

		private void  updateLocalOffset()
		{
			// Rows grow toward −z, so y = 2 at tile size 1 puts the tile at z = −2.
			localOffset.x = zoomLevelTileSize * x;
			localOffset.y = 0;
			localOffset.z = -zoomLevelTileSize * y;
		}

		private void  updateWorldRect()
		{
			worldRect.x = transform.position.x + localRect.x;
			worldRect.y = transform.position.z + localRect.y;
		}

		public void  validate( Texture2D texture, string id )
		{
			if (texture == null) {
				Debug.LogWarning("TEXTURE IS NULL");
				return;
			}
			// Fades from the current alpha, which Invalidate set to 0, up to 1.
			renderer.material.mainTexture = texture;
			fadeIn();
			name = id;
		}

		public void Invalidate(){
			// Hands the old texture back to the layer, then forces a new lookup on the next
			// updateTexture; the name uses unwrapped x and y.
			mapLayerTiles.outOfScreen( ( Texture2D ) renderer.material.mainTexture);
			requiresNewTexture = true;
			renderer.material.mainTexture = null;
			loader = null;
			setAlpha( 0 );
			name = "Invalidated: " + MapLayerTiles.toHash( zoom, x, y );
		}

		private float offsetW;
		private float offsetH;
		private void  bringInBounds()
		{
			// Example: screen x 0..10, offsetW 4, tile at 12..13. Shifted by one grid it would be
			// at 8..9, still right of 0, so offset = (int)(−13/4) = −3. q then moves by −3·tileX
			// and the rect moves to 0..1.
			if( worldRect.xMin > screenBounds.xMax )
			{
				if( worldRect.xMax - offsetW > screenBounds.xMin )
				{
					int offset = ( int ) ( ( screenBounds.xMin - worldRect.xMax ) / offsetW );
					tileOffset.q += mapLayerTiles.tileX * offset;
					worldRect.x += offsetW * offset;
					Invalidate();
				}
			}
			else if( worldRect.xMax < screenBounds.xMin )
			{
				if( worldRect.xMin + offsetW < screenBounds.xMax )
				{
					int offset = ( int ) ( ( screenBounds.xMax - worldRect.xMin ) / offsetW );
					tileOffset.q += mapLayerTiles.tileX * offset;
					worldRect.x += offsetW * offset;
					Invalidate();
				}
			}

			if( worldRect.yMin > screenBounds.yMax )
			{
				if( worldRect.yMax - offsetH > screenBounds.yMin )
				{
					int offset = ( int ) ( ( screenBounds.yMin - worldRect.yMax ) / offsetH );
					// Subtracted because rect y is world z, which runs opposite to the row index.
					tileOffset.r -= mapLayerTiles.tileY * offset;
					worldRect.y += offsetH * offset;
					Invalidate();
				}
			}
			else if( worldRect.yMax < screenBounds.yMin )
			{
				if( worldRect.yMin + offsetH < screenBounds.yMax )
				{
					int offset = ( int ) ( ( screenBounds.yMax - worldRect.yMin ) / offsetH );
					tileOffset.r -= mapLayerTiles.tileY * offset;
					worldRect.y += offsetH * offset;
					Invalidate();
				}
			}

			// The local offset is rebuilt from tileOffset on every call, whether or not the tile
			// moved.
			updateLocalOffset();
		}

		public float 				currentAlpha;
		public float 				targetAlpha;
		public float 				startAlpha;
		public float 				startTransitionTime;
		public float 				endTransitionTime;
		public bool 				transition;

		public void   setAlpha( float value )
		{
			currentAlpha = Mathf.Clamp01( value );
			renderer.material.SetFloat( "_FadeValue", currentAlpha );
		}

		public void   fadeIn()
		{
			setTargetAlpha( 1 );
		}

		public void   fadeOut()
		{
			setTargetAlpha( 0 );
		}

		private void   setTargetAlpha( float value )
		{
			startAlpha = currentAlpha;
			targetAlpha = Mathf.Clamp01( value );
			startTransitionTime = Time.time;
			endTransitionTime = startTransitionTime + transitionTime;
			transition = true;
		}

		private void    updateAlpha()
		{
			if( !transition )
				return;

			// Mathf.Lerp clamps the fraction: with transitionTime 0.5 s, 0.25 s into a fade from 0
			// gives 0.5, and past the end it stays at the target.
			setAlpha( Mathf.Lerp( startAlpha, targetAlpha, ( Time.time - startTransitionTime ) / transitionTime ) );

			if( Time.time > endTransitionTime )
			{
				transition = false;
			}
		}

		private bool meshInit = false;

		public void    set( int zoom, TileCoordQr levelOffset, TileCoordQr tileOffset )
		{
			if( uID == -1 )
			{
				// Assigned once per tile, so reuse through set keeps the same ID.
				uID = uidCounter++;
			}
			if(this.map == null)
			{
				this.map = SOLDERA.Map.Map.Instance;
			}
			if( mapLayerTiles == null )
			{
				mapLayerTiles = map.getLayer<MapLayerTiles>();
			}

			gameObject.layer = mapLayerTiles.tileUnityLayer;

			zoomLevelInfo = map.zoomLevelInfoList[ zoom ];

			this.levelOffset = levelOffset;
			this.tileOffset = tileOffset;
			zoomLevelTileScale = ZoomLevelInfo.getTileSize( zoom );
			name = MapLayerTiles.toHash( zoom, x, y );

			updateLocalOffset();
			createMesh();

			// Needs the worldRect built by createMesh; one grid jump is tileX tiles wide.
			offsetW = worldRect.width * mapLayerTiles.tileX;
			offsetH = worldRect.height * mapLayerTiles.tileY;

			Invalidate();
		}

		private void   createMesh()
		{
			// The quad spans z from −size to 0 relative to its position, matching the −z rows of
			// updateLocalOffset.
			localRect = new Rect( 0, -zoomLevelTileSize, zoomLevelTileSize, zoomLevelTileSize );
			worldRect = new Rect( localRect );

			vertices[ 0 ] = new Vector3( localRect.xMin, 0, localRect.yMin );
			vertices[ 1 ] = new Vector3( localRect.xMin, 0, localRect.yMax );
			vertices[ 2 ] = new Vector3( localRect.xMax, 0, localRect.yMin );
			vertices[ 3 ] = new Vector3( localRect.xMax, 0, localRect.yMax );

			// UVs, materials and triangles are set up only on the first call; vertices are
			// rewritten every time because tile size depends on zoom.
			if (!meshInit) {
				uv [0] = new Vector2 (0, 0);
				uv [1] = new Vector2 (0, uvMax);
				uv [2] = new Vector2 (uvMax, 0);
				uv [3] = new Vector2 (uvMax, uvMax);

				if (meshFilter == null) {
					meshFilter = GetComponent<MeshFilter> ();
				}
				if (meshRenderer == null) {
					meshRenderer = GetComponent<MeshRenderer> ();
				}
				// Reading .material gives this renderer its own material copy, which is kept as
				// the default for UseHqShader.
				defaultMaterial = meshRenderer.material;
				UpdateHqMaterial ();
			}
			
			meshFilter.mesh.vertices = vertices;
			if (!meshInit) {
				meshFilter.mesh.uv = uv;
				meshFilter.mesh.SetTriangles( indices, 0 );
				meshInit = true;
			}
			meshFilter.mesh.RecalculateBounds();
		}

		public void UpdateHqMaterial(){
			if (QualityManager.IsLowQuality ())
				hqMaterial = Instantiate (Resources.Load<Material> ("MapFX/Map/TilesHqLayerShaderLowQuality")) as Material;
			else
				hqMaterial = Instantiate (Resources.Load<Material> ("MapFX/Map/TilesHqLayerShader")) as Material;
			// Copies the current texture so the new HQ material shows the same tile.
			hqMaterial.SetTexture ("_MainTex", defaultMaterial.GetTexture ("_MainTex"));
		}
	}
}
