/*
 * Covers the screen with a grid of map tiles and coordinates their textures, requests and quality
 * settings. init sizes the grid from the screen, creates the tile provider, a shared material and
 * a parent object, and then starts a coroutine. That coroutine starts the download of at most one
 * pending tile per frame. update refreshes each tile's texture and steps the provider each frame.
 * A deferred action can also be run across the tiles, one tile per frame. A change in game
 * settings resets the provider and invalidates every tile when the tiles version changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;


using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using UnityEngine;
using Soldera.CommRoom;
using SOLDERA.Map.Utils;

namespace SOLDERA.Map
{
	public class MapLayerTiles : MapLayer
	{
		/**
		 * \def tileResolution
		 * the x and y size of a tile texture, in pixels
		 *
		 * \def tileSize
		 * the x and y size of the unity plane representing a tile, in unity units
		 */
		private GameSettings.IGameSettingsProvider gameSettingsProvider;
		
		public const int tileResolution = 256;
		public const float tileSize = 1;

		public int tileX {get; private set;}
		public int tileY {get; private set;}

		public int tileUnityLayer {get; private set;}


		public Texture2D defaultTexture;
		
		public Material material;
		
		Transform tileHandler;

		public Texture2D ErrorTexture {
			get{
				return mapTileProvider.ErrorTexture;
			}
		}

		private	MapTileProvider mapTileProvider;

		public Texture2D updateTexturePool(string hash, byte[] textureData)
		{
			return mapTileProvider.updateTexturePool(hash, textureData);
		}

		public void UseHqShader(bool mode){
			applyOnAllTiles(delegate(MapTile tile){
				tile.UseHqShader(mode);
			});
		}
		
		public void SetForLowQuality()
		{
			applyOnAllTiles(
				delegate(MapTile tile){
					tile.UpdateHqMaterial();
				});
		}
		
		public void SetForHighQuality(){
			applyOnAllTiles(
				delegate(MapTile tile){
					tile.UpdateHqMaterial();
				});
		}
		
		public void SetActive(bool mode){
			tileHandler.gameObject.SetActive(mode);
		}
		
		public override void init()
		{
			gameSettingsProvider = Plugin.Instance.GetGameActor<GameSettings.IGameSettingsProvider>();

			// Two more tiles than fit on screen in each direction. Example: 1080 by 1920 gives 2 +
			// 1079/256 = 6 and 2 + 1919/256 = 9, so 54 tiles.
			tileX = 2 + (Screen.width - 1) / tileResolution;
			tileY = 2 + (Screen.height - 1) / tileResolution;
			
			mapTileProvider = new MapTileProvider();
			mapTileProvider.init(tileX * tileY, gameSettingsProvider);

			// Removed again in destroy, so it must run only once for each init.
			gameSettingsProvider.AddEventListener("EVT_CHANGE", ResetTilesProviders);
			tileTextureDirectory = Application.persistentDataPath + "/tiles";
			
			// Creates a new material from the loaded asset; every tile added below shares this one
			// instance.
			if(!QualityManager.IsLowQuality()){
				material = new Material(
					Resources.Load<Material>("MapFX/MapLayerTilesMaterial")
				);
			} else {
				material = new Material(
				Resources.Load<Material>("MapFX/MapLayerTilesMaterialLowQuality")
				);
			}
			
			tileUnityLayer = LayerMask.NameToLayer("TileLayer");

			tileHandler = (new GameObject("tileHandler")).transform;
			tileHandler.parent			= ZZMap.transform;
			tileHandler.gameObject.layer= tileUnityLayer;

			// Shared by all tiles. The Y coordinate is negated because the map's Z axis runs
			// opposite to it.
			MapTile.globalOffset = new Vector3(
				(float) ZZMap.initialGeoloc.osmX,
				0,
				(float) -ZZMap.initialGeoloc.osmY
			);
			
			// The initial grid is created at zoom 17; switchTilesToLevel later moves the same
			// tiles to another level.
			addZoomLevelTiles(17);
 
			TilesRequestsCoroutineIsRunning = true;
			CommRoom.instance.StartCoroutine(tilesRequestsCoroutine());
       	}

		public override void destroy()
		{
			// Lets the request coroutine leave its loop after its next end-of-frame wait.
			TilesRequestsCoroutineIsRunning = false;
			tiles.Clear();
			mapTileProvider.destroy();
			gameSettingsProvider.RemoveEventListener("EVT_CHANGE", ResetTilesProviders);
       	}

		public void refreshTileInCache(string tileID)
		{
			mapTileProvider.refreshTileInCache(tileID);
		}
		
		public void switchTilesToLevel(int zoomLevel)
		{
			// Drops any pending request before the tiles are moved to the new level.
			NextTileRequestor = null;
			applyOnAllTiles(delegate(MapTile tile) { tile.set(zoomLevel, ZZMap.zoomLevelInfoList[zoomLevel].qrOffset, tile.tileOffset); });
		}
		
		public void getAllRequestedTiles(){
			Debug.LogWarning("MapLayerTiles.getAllRequestedTiles => OFF NOW");
		}
		
		private void addZoomLevelTiles(int zoomLevel)
		{
			for (int x = 0; x < tileX; x++)
			{
				for (int y = 0; y < tileY; y++)
				{
					addTile(zoomLevel, ZZMap.zoomLevelInfoList[zoomLevel].qrOffset, new TileCoordQr(x, y));
				}
			}
		}
		
		public void applyOnAllTiles(Loop.ForEachFunction<MapTile> action)
		{
			Loop.forEach(tiles, delegate(KeyValuePair<string, MapTile> tile) { action(tile.Value); });
		}
		
		
		
		int deferredIndex;
		Loop.ForEachFunction<MapTile> deferredAction;
		
		List<MapTile> deferredTiles = new List<MapTile>(64);

		/// <summary>
		/// Copies the current tiles into a list; update then applies the action to one of them per
		/// frame. A new call restarts at index 0 and replaces any unfinished action. A null action
		/// returns and leaves a running one in place.
		/// </summary>
		public void applyOnAllTilesDeferred(Loop.ForEachFunction<MapTile> action)
		{   if(action == null) return;
			deferredIndex = 0;
			deferredAction = action;

			deferredTiles.Clear();
			IEnumerator<MapTile> enumerator = tiles.Values.GetEnumerator();
			enumerator.Reset();
			
			while(enumerator.MoveNext()){
				deferredTiles.Add(enumerator.Current);
			}
		}
		
		void deferredTileAction()
		{
			if(deferredTiles[deferredIndex] != null) deferredAction(deferredTiles[deferredIndex]);
			// Ends the run when the index reaches the dictionary's current count, not the size of
			// the copied list.
			if(++deferredIndex == tiles.Count)   deferredAction = null;
		}




		public override void update(){
			// The whole layer pauses while SetActive(false) has hidden the parent object.
			if(!tileHandler.gameObject.activeSelf) return;
			
			// Static flag shared by all tiles, cleared before each frame's texture updates.
			MapTile.updatedThisFrame = false;

			applyOnAllTiles(delegate(MapTile tile){
				tile.updateTexture();
			});
			
			mapTileProvider.update();
			
			// Moves the deferred action forward by one tile per frame.
			if(deferredAction != null) deferredTileAction();
		}
		
		// TILE REQUESTS COROUTINE STUFF
		private bool tilesRequestsCoroutineIsRunning = true;
		public bool TilesRequestsCoroutineIsRunning
      	{
			get { return tilesRequestsCoroutineIsRunning; }
			set { tilesRequestsCoroutineIsRunning = value; }
      	}

		/// <summary>
		/// Waits for the end of each frame, then starts the one tile stored in NextTileRequestor.
		/// If several tiles set it in one frame, only the last one is started in that frame.
		/// </summary>
		IEnumerator tilesRequestsCoroutine()
      	{
			while(TilesRequestsCoroutineIsRunning == true)
			{
				yield return new WaitForEndOfFrame();
				if(NextTileRequestor != null) {
					NextTileRequestor.SetWWW();
					NextTileRequestor = null;
				}
			}
      	}
		public MapTile NextTileRequestor;
		// END OF TILE REQUESTS COROUTINE STUFF
		
		// proxies
		public static string toHash(int zoom, int x, int y)
		{
			// Example: zoom 17, x 3, y 5 gives "17_3_5".
			return String.Join("_", new string[] { zoom.ToString(), x.ToString(), y.ToString() });
		}
		
		public static string tileTextureDirectory {get; private set;}
		
		private void addTile(int zoom, TileCoordQr levelOffset, TileCoordQr tileOffset)
		{
			GameObject tile			= new GameObject("awaitingTile", typeof(MeshRenderer), typeof(MeshFilter));
			MapTile skm				= tile.AddComponent<MapTile>();
			tile.GetComponent<Renderer>().material	= material;
			tile.transform.parent	= tileHandler;
			
			skm.set(zoom, levelOffset, tileOffset);
			// Keyed by the tile's name after set has run. Dictionary.Add throws if two tiles end
			// up with the same name.
			tiles.Add(skm.name, skm);
		}
		
		public void outOfScreen(Texture2D texture)
		{
			mapTileProvider.outOfScreen(texture);
		}
		
		public Texture2D getTextureFromPool(int zoom, int x, int y)
		{
			return mapTileProvider.getTextureFromPool(zoom, x, y);
		}
		
		public void saveTileToDisk(byte[] tileData, string filename)
		{
			mapTileProvider.saveTileToDisk(tileData, filename);
		}
		
		private Dictionary<string, MapTile> tiles = new Dictionary<string, MapTile>();
		
		/// <summary>
		/// Runs on every settings change event and does nothing unless the tiles version has
		/// actually changed.
		/// </summary>
		public void ResetTilesProviders(){
			if(mapTileProvider.CurrentTilesVersion == gameSettingsProvider.TilesVersion) {
				Debug.Log("Tiles version hasn't changed\n=> Not changing anything...");
				return;
			}
			
			Debug.Log("Tiles version switch from " + mapTileProvider.CurrentTilesVersion +  " to " + gameSettingsProvider.TilesVersion);
			
			mapTileProvider.ResetTilesProviders(gameSettingsProvider.TilesVersion);
			// Invalidates every tile, so existing textures are replaced by ones from the reset
			// provider.
			applyOnAllTiles(delegate(MapTile tile) {
				tile.Invalidate(); } );
			
		}
		
	}

}
