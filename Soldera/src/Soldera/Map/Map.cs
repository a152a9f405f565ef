/*
 * Runs the map scene as one shared Unity component. Once the plugin is ready, it picks a camera
 * and sizes its orthographic view, builds the zoom-level table, and registers and initialises its
 * layers. It also starts a timeout for tile loading. While the plugin is ready and PreventUpdate
 * is off, Update advances the interpolators, wraps and applies the pan offset, and runs input. It
 * then recomputes the bounds and the mouse and screen-center tile coordinates, and updates every
 * layer. Input events pass through redispatchEvent, which calls the touch, press, release and zoom
 * handlers and then rebroadcasts each event. Pan is stored as offsetFromInitialLocation relative
 * to worldOffset, and zoom is stored as both a camera orthographic size and an integer tile level
 * from 1 to 17.
 */
using System.Collections.Generic;
using Com.NordeVo.Core.Event;
using SOLDERA.HQ;
using SOLDERA.Map.Input;
using SOLDERA.Map.Location;
using SOLDERA.Map.Managers;
using SOLDERA.Map.Sprite;
using SOLDERA.Map.UI;
using SOLDERA.Map.Utils;
using SOLDERA.Player;
using SOLDERA.Tile;
using SOLDERA.UI;
using static SOLDERA.UI.Popup;
using UnityEngine;
using Soldera.CommRoom;
using SOLDERA.Header;
using Object = UnityEngine.Object;

namespace SOLDERA.Map
{
    /// <summary>
    /// Besides being a scene, the map receives tile-layer callbacks, so HQ tile panning and
    /// pinching move the map underneath.
    /// </summary>
    public class Map : Scene, TileLayerListener
    {
        /// <summary>
        /// Cached instance; OnDestroy clears it so IsReady reports false after the map is gone.
        /// </summary>
        private static Map instance;

        private Map()
        {
        }

        //----------------------------------------------------------------------
        private enum CameraInitialMode
        {
            /// <summary>
            /// Sizes the camera from the screen height in pixels.
            /// </summary>
            PixelToPixel,
            /// <summary>
            /// Sizes the camera from the screen dpi, so a hexagon keeps a physical size in
            /// centimetres.
            /// </summary>
            HexagonInCentimers,
            /// <summary>
            /// Gives a fixed orthographic size that does not depend on the screen.
            /// </summary>
            HexagonsPerHeight
        }

        /// <summary>
        /// wrapWorldPosition wraps the pan offset's x by this width when it leaves the range
        /// [-halfMapWorldSize, halfMapWorldSize].
        /// </summary>
        public const int totalMapWorldSize = 131072; // = 4096 * 32 = 2^12 * 2^5 = 2^17
        public const int halfMapWorldSize = totalMapWorldSize / 2; // = 65536 = 2^16
        /// <summary>
        /// inchesToCentimeters and hexagonsCentimeterSize are used only by the HexagonInCentimers
        /// camera sizing in _onPluginReady.
        /// </summary>
        public const float inchesToCentimeters = 2.54f;
        public const float hexagonsCentimeterSize = 2;
        /// <summary>
        /// Factor in the HexagonsPerHeight camera sizing in _onPluginReady.
        /// </summary>
        public const float hexagonsPerHeight = 6;
        public static readonly float MAX_SECTOR_SELECTION_ZOOM_LEVEL = 16;

        // Comment "controlleur" besoin de l'instant du update
        public static bool IsReady
        {
            // Reads the field directly rather than through Instance, so asking for readiness never
            // triggers an instance lookup. It is false until _onPluginReady finishes and again
            // after OnDestroy.
            get { return instance == null ? false : instance.isReady; }
        }

        /// <summary>
        /// Assigned in _onPluginReady; redispatchEvent forwards every map input event to it after
        /// the scene's own dispatch.
        /// </summary>
        private Com.NordeVo.Core.Event.IEventDispatcher frontDispatcher;
        /// <summary>
        /// Set to true as the last step of _onPluginReady and back to false in OnDestroy.
        /// </summary>
        private bool isReady = false;

        /************************************ LAYERS *************************************/

        private Dictionary<System.Type, MapLayer> mapLayers = new Dictionary<System.Type, MapLayer>();

        /// <summary>
        /// Easing curve that moveLayersTo passes to the pan interpolator when easeInOut is
        /// requested.
        /// </summary>
        public AnimationCurve curve;
        /// <summary>
        /// Duration handed to moveLayersTo when CenterOnLocation is animated; a non-animated call
        /// uses 0 instead.
        /// </summary>
        public float speedAnim = 0.4f;

        /// <summary>
        /// _onPluginReady schedules allTilesReadyTimeout after this delay. Update cancels it as
        /// soon as every visible tile is loaded, so the timeout only matters when loading is slow.
        /// </summary>
        [Tooltip("Delay in seconds after which we go to the map, whatever its state")]
        public float tilesAreReadyTimeoutDelay = 5.0f;

        /// <summary>
        /// When true, Update still advances the interpolators and applies the animated zoom, but
        /// returns before input, bounds, layers and rendering; OnChangeState sets it.
        /// </summary>
        public bool PreventUpdate = false;

        /// <summary>
        /// In lite mode no layers are registered, the MapLiteCamera is used, and Update renders
        /// until the visible tiles are loaded and then destroys this object.
        /// </summary>
        public bool useLiteVersion = false; // FLAG for the moment >> switch map in ResPool.js
        /// <summary>
        /// When true, each release also dispatches a go-to-screen-center event and logs the last
        /// known position.
        /// </summary>
        private bool DEBUG_moveRvAlong = false;

        /// <summary>
        /// TakeSnapshot restores this as the camera target afterwards; SetForLowQuality fills it
        /// and SetForHighQuality clears it.
        /// </summary>
        public RenderTexture FrameBuffer;
        /// <summary>
        /// Looked up by name in _onPluginReady; OnPanTileLayer moves it to follow the HQ pan.
        /// </summary>
        public GameObject HqMapFrameBuffer;

        /// <summary>
        /// The field is private and never reassigned, so the camera sizing switch always takes the
        /// HexagonsPerHeight branch.
        /// </summary>
        private CameraInitialMode cameraInitialMode = CameraInitialMode.HexagonsPerHeight;

        //--------------------------------------------------------------------------
        /**
         * MAP COORDS FOR SINGLE MAPB
         */
        public double longitude = 2.35084;
        public double latitude = 48.8567;

        /// <summary>
        /// Reads MapController.Instance on every access, so the touch and load paths check it for
        /// null each time.
        /// </summary>
        private MapController controller
        {
            get
            {
                return MapController.Instance;
            }
        }

        /// <summary>
        /// Only the non-lite branch of _onPluginReady assigns this, so in lite mode it stays unset
        /// unless set from outside.
        /// </summary>
        public SOLDERA.Map.Location.ILocationProvider locationProvider;

        /// <summary>
        /// mapEvent and sectorEvent are created once in _onPluginReady and reused, and OnTouchMap
        /// overwrites their fields before each selection request.
        /// </summary>
        private MapEvent mapEvent;
        private SectorEvent sectorEvent;

        /// <summary>
        /// While this is set, the end of Update pins offsetFromInitialLocation to the vehicle's
        /// negated position, so the view follows the vehicle.
        /// </summary>
        private MapSpriteVehicle selectedVehicle;

        // Getter for the actual MapManager (Singleton)
        public static Map Instance
        {
            get
            {
                // The cached instance goes through Tools.getMonoBehaviourInstance on every access
                // and the result is cached again.
                instance = Tools.getMonoBehaviourInstance(instance);
                return instance;
            }
        }

        //--------------------------------------------------------------------------

        void OnApplicationQuit()
        {
            // Destroying the object on quit runs OnDestroy, which cancels the pending invokes and
            // destroys the layers.
            Object.Destroy(gameObject);
        }

        /// <summary>
        /// Set once in _onPluginReady from the provider's last known position, or from longitude 0,
        /// latitude 0 when none is available.
        /// </summary>
        public TileCoordQr initialGeoloc { get; private set; } //at World scale;
        public bool HasSelectedVehicle { get { return selectedVehicle != null; } }

        public bool HideSprites
        {
            get
            {
                // Lite maps and maps without a sprite layer report hidden sprites, and the touch
                // handlers then ignore input.
                if (useLiteVersion) return true;
                else if (getLayer<MapLayerSprites>() == null) return true;
                else return getLayer<MapLayerSprites>().HideSprites;
            }
            set
            {
                getLayer<MapLayerSprites>().HideSprites = value;
            }
        }

        /// <summary>
        /// Private and never reassigned, so Awake always creates the touch input provider.
        /// </summary>
        private bool useMobileInputMode = true;

        /// <summary>
        /// Update calls this with the map each frame while the camera is enabled and no pan or zoom
        /// animation runs; in the full version it is mapInput.processInputs.
        /// </summary>
        public InputDelegate2D inputDelegate;

        /// <summary>
        /// Write-only switch that sets both the touch flag and the drag-and-zoom flag on the input
        /// object together.
        /// </summary>
        public bool EnableInputs
        {
            set
            {
                ((MapInput)mapInput).EnableTouch = value;
                ((MapInput)mapInput).EnableDragAndZoom = value;
            }
        }

        public bool EnableTouch
        {
            get { return ((MapInput)mapInput).EnableTouch; }
            set { ((MapInput)mapInput).EnableTouch = value; }
        }

        public bool EnableDragAndZoom
        {
            get { return ((MapInput)mapInput).EnableDragAndZoom; }
            set { ((MapInput)mapInput).EnableDragAndZoom = value; }
        }

        public TerritorySelectedDelegate territorySelectedDelegate;

        // Mofification Comm Room
        public Vector3 ScreenCenterCoord
        {
            // Inverse of moveLayersTo's target. A move to world position P sets the offset to -P -
            // worldOffset, so once the move ends this property returns P.
            get { return -offsetFromInitialLocation - worldOffset; }
        }
        
        /**
     * show location marker at given position
     * warning: may need to call again when camera has moved! 
     */
        public void PlaceLocationMarker(TileCoordQr coord, bool centerOnLocation = false)
        {
            // Centering uses the location provider's last known position, not coord; coord is only
            // used for the marker.
            if (centerOnLocation)
            {
                CenterOnCurrentLocation(true);
            }

            MapLayerSprites layer = getLayer<MapLayerSprites>();

            if (layer != null)
            {
                layer.RefreshLocationMarker(coord);
            }
        }

        public void CenterOnCurrentLocation(bool animated = false)
        {
            if (locationProvider != null)
            {
                // Centers without an offset and with easing; nothing happens when there is no
                // location provider.
                CenterOnLocation(locationProvider.LastKnownPosition, animated, new Vector3(), true);
            }
        }

        /**
         * refresh all game objects according to new data
         */
        public void RefreshTerritories(List<ITerritory> territories, List<ITerritory> islandTerritories)
        {
            // Only territories is used here; a null list leaves the sprites untouched.
            if (territories != null)
            {
                MapLayerSprites layer = getLayer<MapLayerSprites>();

                if (layer != null)
                {
                    layer.RefreshTerritories(territories);
                }
            }
        }

        public void RefreshIslands(List<ITerritory> territories, List<ITerritory> islandTerritories)
        {
            // Islands are rebuilt from both the territory list and the island list.
            MapLayerTerritoryIslands layer = getLayer<MapLayerTerritoryIslands>();

            if (layer != null)
            {
                layer.RebuildIslands(territories,islandTerritories);
            }
        }

        // OTHER PLAYERS //

        public void RefreshPlayersOnMap(List<IZZPlayer> i_playersOnMap)
        {
            MapLayerFactionPlayers layer = getLayer<MapLayerFactionPlayers>();

            if (layer != null)
            {
                layer.RefreshPlayersOnMap(i_playersOnMap);
            }
        }

        // VEHICLES //
        public void OnHasReceivedVehicles(IEventData vehicleData)
        {
            // Data of any other type, or null data, is ignored.
            MapVehicleData data = vehicleData as MapVehicleData;
            if (data == null)
            {
                return;
            }

            MapLayerSprites layer = getLayer<MapLayerSprites>();

            if (layer != null && data.Vehicles != null)
            {
                layer.RefreshVehicles(data.Vehicles);
            }
        }

        public void SendVehicleFromCurrentLocation(IVehicleComing vehicle)
        {
            // Without a location provider nothing is sent.
            if (locationProvider != null)
            {
                SendVehicle(locationProvider.LastKnownPosition, vehicle);
            }
        }

        public void SendVehicle(TileCoordQr source, IVehicleComing vehicle)
        {
            MapLayerSprites layer = getLayer<MapLayerSprites>();

            if (layer != null)
            {
                // The layer receives the source tile's world position rather than the tile
                // coordinate.
                layer.SendVehicle(source.position, vehicle);
            }
        }

        public void SelectVehicle(long destinationId)
        {
            MapLayerSprites layer = getLayer<MapLayerSprites>();

            if (layer != null)
            {
                selectedVehicle = layer.GetVehicle(destinationId);
                // An unknown id leaves selectedVehicle null, and then no motion line is refreshed.
                if (selectedVehicle != null)
                {
                    layer.RefreshMotionLine(selectedVehicle.VehicleComing,TerritoryMapUIState.SELECTED);
                }
            }
        }

        public void UnselectSelectedVehicle()
        {
            MapLayerSprites layer = getLayer<MapLayerSprites>();

            if (layer != null)
            {
               
                layer.RefreshMotionLine(selectedVehicle.VehicleComing, TerritoryMapUIState.NONE);
            }

            // Clearing the field stops Update from pinning the view to the vehicle.
            selectedVehicle = null;
        }

        public void RemoveVehicle(long destinationId)
        {
            MapLayerSprites layer = getLayer<MapLayerSprites>();

            if (layer != null)
            {
                layer.RemoveVehicle(destinationId);
            }
        }

        /// <summary>
        /// Converts the odd-r tile coordinate to a world position, adds i_offset and pans there. A
        /// null coordinate is ignored, and a non-animated call uses a duration of 0, which jumps at
        /// once.
        /// </summary>
        public void CenterOnLocation(ITileCoordQr coord, bool animated = true, Vector3 i_offset = new Vector3(), bool easeInOut = true)
        {
            if (coord == null)
            {
                return;
            }

            float time = 0;

            if (animated)
            {
                time = speedAnim;
            }

            Vector3 position = MapCoordConvert.oddrToWorld(coord) + i_offset;

            moveLayersTo(position, time, easeInOut);
        }

        public void CenterOnLocation(ISectorCoordQr coord, bool animated = true, Vector3 i_offset = new Vector3())
        {
            float time = 0;

            if (animated)
            {
                time = speedAnim;
            }

            // The sector overload always eases; the double-precision world position is cast down
            // to Vector3.
            Vector3 position = (Vector3)MapCoordConvert.OddQ.sectorOddqToWorldDouble(coord);
            moveLayersTo(position, time, true);
        }

        public void RefreshTerritorySprite(ITerritory territory, TerritoryMapUIState state)
        {
            getLayer<MapLayerSprites>().RefreshTerritory(territory, state);
        }

        public void RefreshTerritoryInIslands(ITerritory territory)
        {
            getLayer<MapLayerTerritoryIslands>().UpdateTerritory(territory);
        }

        /// <summary>
        /// Forces sprites visible for the capture so the snapshot contains them even while they are
        /// hidden. It then points the camera back at FrameBuffer and restores the earlier hide
        /// state.
        /// </summary>
        public override void TakeSnapshot(RenderTexture target)
        {
            MapLayerSprites layer = getLayer<MapLayerSprites>();

            bool tmpHide = layer.HideSprites;
            layer.HideSprites = false;

            mapCamera.targetTexture = target;
            mapCamera.Render();
            mapCamera.targetTexture = FrameBuffer;

            layer.HideSprites = tmpHide;

        }

        public void UseHqShader(bool mode)
        {
            MapLayerTiles MapTiles = getLayer<MapLayerTiles>();
            if (MapTiles != null)
                MapTiles.UseHqShader(mode);
        }

        /**
         * touch callbacks
         */
        private void OnTouchMap()
        {
            // Tap handling checks three things in priority order: a faction player under the
            // finger, then a moving vehicle sprite, then a territory or sector chosen by the
            // current level of detail.
            if (HideSprites) return;
            if (!EnableTouch) return;
            UIContextualHintHeader.Hide();

            if (controller != null)
            {
                // FACTION
                MapLayerFactionPlayers layerF = getLayer<MapLayerFactionPlayers>();

                if (layerF != null)
                {
                    // A null id means no player was hit.
                    string factionTouched = layerF.GetClickedPlayerId();

                    if (factionTouched != null)
                    {
                        mapEvent.PlayerId = factionTouched;
                        controller.RequestPlayerSelection(mapEvent);
                        // Returning here keeps a player tap from also selecting the territory
                        // underneath.
                        return;
                    }
                }

                MapLayerSprites layer = getLayer<MapLayerSprites>();

                if (layer != null)
                {
                    // Refreshes the layer's pressed/hovered state before hoveredSprite is read.
                    layer.checkPressedSprite();

                    IMapSprite hoveredSprite = layer.hoveredSprite;

                    // While the controller is moving a building, moving-layer sprites are skipped
                    // and the tap falls through to territory or sector selection.
                    if (hoveredSprite != null && hoveredSprite.layer == SpriteLayerTag.Moving && !controller.IsMovingBuilding)
                    {
                        MapSpriteVehicle vehicle = hoveredSprite as MapSpriteVehicle;

                        if (vehicle != null)
                        {
                            mapEvent.TerritoryID = vehicle.DestinationId;
                            mapEvent.TerritorySelectionType = TerritorySelectionType.VEHICLE;
                            controller.RequestSelection(mapEvent, MapSelectionSource.TAP_MAP);
                        }
                        // Returns even when the moving sprite is not a vehicle, so a tap on any
                        // moving sprite never selects the tile beneath it.
                        return;
                    }
                }

                // zoomLevel is only needed for the sector event.
                float zoomLevel = GetCurrentZoomLevel();
                MapZoomLevelInfoMode mapZoomLevelInfo = GetMapInfoMode();
                if (mapZoomLevelInfo == MapZoomLevelInfoMode.TERRITORIES)
                {
                    // mouseQR comes from the latest Update, so it reflects the pointer position of
                    // that frame.
                    mapEvent.TerritoryID = mouseQR.id;
                    mapEvent.TerritorySelectionType = TerritorySelectionType.TERRITORY;
                    controller.RequestSelection(mapEvent, MapSelectionSource.TAP_MAP);
                }
                else if (mapZoomLevelInfo == MapZoomLevelInfoMode.SECTORS)
                {
                    // The sector id is derived from the tapped tile coordinate through
                    // SectorCoordQr.FromTileCoordQr.
                    sectorEvent.SectorId = SectorCoordQr.FromTileCoordQr(mouseQR).id;
                    sectorEvent.ZoomLevel = zoomLevel;
                    // In the WORLD and NONE modes a tap selects nothing.
                    controller.RequestSelection(sectorEvent, MapSelectionSource.TAP_MAP);
                }
            }
        }

        /// <summary>
        /// The flags are tested in a fixed order, so when several are set TERRITORIES wins over
        /// SECTORS, and SECTORS wins over WORLD.
        /// </summary>
        public MapZoomLevelInfoMode GetMapInfoMode()
        {
            if (MapLodManager.MapLodLevel.IsShowingTerritory) return MapZoomLevelInfoMode.TERRITORIES;
            if (MapLodManager.MapLodLevel.IsShowingSectors) return MapZoomLevelInfoMode.SECTORS;
            if (MapLodManager.MapLodLevel.IsShowingWorld) return MapZoomLevelInfoMode.WORLD;
            return MapZoomLevelInfoMode.NONE;
        }

        private void OnPressedMap()
        {
            if (HideSprites) { return; }
            if (!EnableTouch) { return; }

            MapLayerSprites layer = getLayer<MapLayerSprites>();

            if (layer != null)
            {
                layer.checkPressedSprite();
            }
        }

        private void OnReleasedMap()
        {
            if (HideSprites) { return; }
            if (!EnableTouch) { return; }

            MapLayerSprites layer = getLayer<MapLayerSprites>();

            if (layer != null)
            {
                layer.checkReleasedSprite();
            }

            if (DEBUG_moveRvAlong)
            {
                frontDispatcher.DispatchEvent("EVT_CTR_LOCATION_GO_TO_SCREEN_CENTER");
                Debug.Log(new TileCoordQr(locationProvider.LastKnownPosition));
            }

            // In AtPinchEnd mode the integer zoom level is re-evaluated only when a gesture ends,
            // here or in OnEndZoomMap.
            if (ZoomLevelUpdate == ZoomLevelUpdateMode.AtPinchEnd)
            {
                UpdateZoomLevel();
            }

            // The island filter is rebuilt after every release, whether or not the map moved.
            getLayer<MapLayerTerritoryIslands>().RebuildFilteredIslands();
        }

        private void OnEndZoomMap()
        {
            if (ZoomLevelUpdate == ZoomLevelUpdateMode.AtPinchEnd)
            {
                UpdateZoomLevel();
            }
        }

        /// <summary>
        /// Layers are keyed by their exact registered type, so a lookup through a base type finds
        /// nothing. Returns null when the type was never added.
        /// </summary>
        public T getLayer<T>() where T : MapLayer
        {
            if (!mapLayers.ContainsKey(typeof(T))) { return null; }

            return (T)mapLayers[typeof(T)];
        }

        /// <summary>
        /// Each layer type is registered at most once, and later calls for the same type are
        /// ignored; the layer is built with its parameterless constructor.
        /// </summary>
        public void addLayer<T>() where T : MapLayer, new()
        {
            System.Type layerType = typeof(T);

            if (mapLayers.ContainsKey(layerType)) { return; }

            mapLayers.Add(layerType, new T());
        }

        /**
         * zoom level infos
         */

        [HideInInspector]
        public Dictionary<int, ZoomLevelInfo> zoomLevelInfoList { get; private set; }

        /**
         * coordinates of mouse
         */
        public TileCoordQr mouseQR { get; private set; }

        /**
         * hexagon position of mouse position
         */
        public Vector3 mouseHexaPosition { get; private set; }

        /**
         * center of screen (tile coordinates)
         */
        public TileCoordQr screenCenterQR { get; private set; }

        /**
         * rect of visible screen area
         */
        public Rect screenBounds { get; private set; }

        /**
         * texture that contain this map
         */
        public RenderTexture mapTexture { get; private set; }

        /**
         * main camera that display map
         */
        public Camera mapCamera { get; private set; }

        public override Camera GetSceneCamera()
        {
            return mapCamera;
        }

        // Comment "prise de position des elements en NGUI" CA JE SAIS PAS
        public Camera NguiPositioningCamera
        {
            // Prefers the full-resolution camera once a quality setter has found it, otherwise
            // falls back to the map camera.
            get { return FullResolutionLayersCamera != null ? FullResolutionLayersCamera : mapCamera; }
        }

        /// <summary>
        /// Found by name lazily in SetForLowQuality and SetForHighQuality; Update and
        /// OnPinchTileLayer keep its orthographic size equal to the map camera's.
        /// </summary>
        public Camera FullResolutionLayersCamera { get; private set; }

        /**
         * object that provide inputs related to map (touch, mouse, ...)
         */
        public IMapInputProvider mapInput { get; private set; }

        /**
         * rect of visible screen area, extended with one tile size offset in ALL directions
         */
        public Rect bounds
        {
            // Filled by getTerritoryBounds: the screen bounds widened asymmetrically, as worked
            // out there.
            get { return _bounds; }
        }

        /// <summary>
        /// topLeft and bottomRight are the odd-r coordinates of the widened bounds' corners,
        /// possibly shifted together in getTerritoryBounds.
        /// </summary>
        public CoordQr topLeft { get; private set; }
        public CoordQr bottomRight { get; private set; }

        /// <summary>
        /// These four mirror the corner q and r values and are zeroed in OnDestroy.
        /// </summary>
        public int xMin { get; private set; }
        public int xMax { get; private set; }
        public int yMin { get; private set; }
        public int yMax { get; private set; }

        /**
         * called by Unity engine
         */
        public override void Awake()
        {
            base.Awake();
            DEV_testAwake();

            // The input object must exist before EnableInputs runs, because that setter casts
            // mapInput.
            if (useMobileInputMode)
            {
                mapInput = new MapInputTouch();
            }
            else
            {
                mapInput = new MapInputMouse();
            }

            EnableInputs = true;
            // Every input event the provider raises is routed through redispatchEvent.
            mapInput.init(redispatchEvent);

            // Update polls the tiles while this is true; the loader stays shown until
            // allTilesReadyEnd hides it.
            waitForAllTilesVisible = true;

            CommRoom.instance.ShowBottomRightLoader(true);
        }

        /// <summary>
        /// Stores the curve used by eased pans and the duration used by animated centering;
        /// swipeCurve is not stored.
        /// </summary>
        public void SetAnimCurve(AnimationCurve curve, AnimationCurve swipeCurve, float speed)
        {
            this.curve = curve;
            this.speedAnim = speed;
        }

        /**
         * called by Unity engine
         */
        public override void Start()
        {
            base.Start();
        }

        //================================================================

        private void DEV_TestQualityChange(IEventData evt)
        {
            QualityManager.QualityManagerEvent qualityEvent = evt as QualityManager.QualityManagerEvent;

            if (qualityEvent == null)
            {
                return;
            }

            Debug.Log("DEV_TestQualityChange: " + qualityEvent.quality);
        }

        /// <summary>
        /// The order of steps matters. The camera is found before it is sized,
        /// initialOrthographicSize is set before any zoom conversion, worldOffset is set before
        /// screenCenterQR, and layers are registered before they are initialised. isReady is set
        /// last.
        /// </summary>
        protected override void _onPluginReady()
        {
            base._onPluginReady();

            frontDispatcher = Com.NordeVo.Core.Plugin.Instance.FrontDispatcher;
            if (!useLiteVersion)
            {
                locationProvider = Com.NordeVo.Core.Plugin.Instance.GetGameActor<ILocationProvider>();
                // The camera is found by GameObject name, so the scene needs an object named
                // "MapCamera", or "MapLiteCamera" in lite mode.
                mapCamera = GameObject.Find("MapCamera").GetComponent<Camera>();
            }
            else
            {
                mapCamera = GameObject.Find("MapLiteCamera").GetComponent<Camera>();
            }

            HqMapFrameBuffer = GameObject.Find("HqMapFrameBuffer");

            // locationProvider is only assigned in the non-lite branch above, so the lite path
            // may reach this line without one.
            initialGeoloc = locationProvider != null ? locationProvider.LastKnownPosition : null;

            if (initialGeoloc == null)
            {
                initialGeoloc = TileCoordQr.CreateFromLngLat(0, 0);
            }

            // Comment "adaptation du pixel perfect hexagonal" fournit un "TILE_SIZE_PIXEL" type auto en fonction de la taille de l'ecran 
            mapCamera.aspect = (float)Screen.width / (float)Screen.height;

            // Example for PixelToPixel: with a screen 1024 pixels high, the size is 0.5 * 1024 /
            // 256 = 2.0.
            switch (cameraInitialMode)
            {
                case CameraInitialMode.PixelToPixel:
                    mapCamera.orthographicSize = 0.5f * (float)Screen.height / 256.0f;
                    break;
                case CameraInitialMode.HexagonInCentimers:
                    // Turns the half screen height into centimetres (pixels / dpi * 2.54) and
                    // divides by hexagonsCentimeterSize * SQRT3. A denser screen with the same
                    // pixel height therefore gets a smaller orthographic size.
                    mapCamera.orthographicSize = Screen.height * inchesToCentimeters * 0.5f / (hexagonsCentimeterSize * (float)MapConstants.SQRT3 * Screen.dpi);
                    break;
                case CameraInitialMode.HexagonsPerHeight:
                    mapCamera.orthographicSize = hexagonsPerHeight * (float)MapConstants.SQRT3 * 0.125f;
                    break;
            }

            // This size is the zoom-17 reference for ConvertOrthographicSizeToZoom and
            // ConvertZoomToOrthographicSize. orthoMin is half of it and orthoMax is 2^16 = 65536.
            initialOrthographicSize = mapCamera.orthographicSize;
            orthoMin = initialOrthographicSize * 0.5f;
            orthoMax = Mathf.Pow(2.0f, 16.0f);

            // WE START ON WORLD LEVEL WITH SMALL SPRITES BY DEFAULT
            CurrentZoomLevel = 17;

            // One entry per level from 1 to 17, each built from the initial geolocation.
            zoomLevelInfoList = new Dictionary<int, ZoomLevelInfo>();

            for (int zoomLevel = 1; zoomLevel <= 17; ++zoomLevel)
            {
                zoomLevelInfoList.Add(zoomLevel, new ZoomLevelInfo(zoomLevel, initialGeoloc));
            }

            // Every world-to-tile conversion subtracts both worldOffset and
            // offsetFromInitialLocation, and every tile-to-world conversion adds them back.
            worldOffset = MapCoordConvert.getWorldOffset(initialGeoloc.osm);

            // Computed once here from the screen size and reused by every Update for the center
            // tile.
            screenCenterVector2 = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);

            // Comment "LOGIQUE DE DEPLACEMENT" recupere les coords du centre de l'ecran
            screenCenterQR = MapCoordConvert.worldToOddr(ScreenBounds.touch2World(screenCenterVector2, mapCamera) - worldOffset - offsetFromInitialLocation);

            if (!useLiteVersion)
            {
                // Six layer types are registered, and only in the full version.
                addLayer<MapLayerTiles>();
                addLayer<MapLayerTerritoryV2>();
                addLayer<MapLayerTerritoryIslands>();
                addLayer<MapLayerSprites>();
                addLayer<MapLayerFactionPlayers>();
                addLayer<MapLayerSectors>();

                // Each layer's init runs only after all six are registered.
                applyToAllLayers(delegate(MapLayer layer) { layer.init(); });

                // The input delegate is set only here, so a lite map never processes gestures in
                // Update.
                inputDelegate = mapInput.processInputs;
                mapEvent = new MapEvent();
                sectorEvent = new SectorEvent();

                fightAnimation = FindObjectOfType<FightAnimation04>();
                MapLodManager.Instance.Map = this;

                // Starts the fallback that ends the loading wait after tilesAreReadyTimeoutDelay,
                // even if some tiles are unfinished.
                Invoke("allTilesReadyTimeout", tilesAreReadyTimeoutDelay);
                DEV_testOnPluginReady();
            }
            else
            {
                // The lite path logs an error but still computes bounds and marks the map ready.
                Debug.LogError("DEPRECATED - Start lite map version");
            }

            // Needs mapCamera and worldOffset, which are set above.
            UpdateBounds();

            // The flag makes OnMapDidLoad fire at most once, even if this method runs again.
            if (!useLiteVersion && controller != null && !hasNotifiedMapDidLoad)
            {
                controller.OnMapDidLoad();
                hasNotifiedMapDidLoad = true;
            }

            // With a duration of 0, ZoomMap sets the size at once: level 2 gives
            // initialOrthographicSize * 2^(17-2) = 32768 times the initial size.
            if (locationProvider != null && !locationProvider.HasBeenLocatedOnce)
            {
                //To deal with the situation where position is not known
                //(e.g. first start)
                //we start by zooming on the calm zone table
                ZoomMap(2.0f, 0, null);
            }

            isReady = true;
        }

        private void OnDrawGizmos()
        {
            SolderaCameraDebug.drawRect(screenBounds, Color.green);
            MapLayerSprites layerSprites = getLayer<MapLayerSprites>();

            if (layerSprites != null)
            {
                layerSprites.drawGizmos();
            }

            MapLayerFactionPlayers layerFactions = getLayer<MapLayerFactionPlayers>();

            if (layerFactions != null)
            {
                layerFactions.drawGizmos();
            }
        }

        public bool IsQuitting { get; private set; }
        public override void OnDestroy()
        {
            // IsQuitting stops a late allTilesReadyEnd from marking the scene ready, and
            // CancelInvoke drops the pending timeout.
            IsQuitting = true;
            CancelInvoke();
            isReady = false;
            // Clearing the static makes IsReady false and forces the next Instance access to look
            // up again.
            instance = null;

            applyToAllLayers(delegate(MapLayer layer)
            {
                layer.destroy();
            });

            yMin = yMax = xMax = xMin = 0;

            base.OnDestroy();
        }

        private void UpdateBounds()
        {
            // Screen bounds are refreshed on every call; territory bounds only in the full
            // version.
            screenBounds = ScreenBounds.getBounds(mapCamera);

            if (!useLiteVersion)
            {
                getTerritoryBounds();
            }
        }

        public bool allVisibleTilesAreLoaded()
        {
            // Counts on-screen tiles and how many of them are finished.
            int visibleCount = 0;
            int finishedCount = 0;

            if (useLiteVersion)
            {
                getLayer<MapLayerTiles>().applyOnAllTiles(delegate(MapTile tile)
                {
                    if (tile.isOnScreen)
                    {
                        ++visibleCount;
                        if (tile.isFinished())
                        {
                            ++finishedCount;
                        }
                    }
                });
            }
            else
            {
                getLayer<MapLayerTiles>().applyOnAllTiles(delegate(MapTile tile)
                {
                    if (tile.isOnScreen)
                    {
                        ++visibleCount;
                        if (tile.isFinished())
                        {
                            ++finishedCount;
                        }
                    }
                });
            }

            // With no tile on screen the answer is false, so an empty view never counts as loaded.
            if (visibleCount == 0) { return false; }

            return visibleCount == finishedCount;
        }

        /**
         * called by Unity engine
         */

        public void Update()
        {
            // Nothing runs until the plugin is ready.
            if (!_isPluginReady) { return; }

            // A lite map stops updating once its tiles have finished loading.
            if (useLiteVersion && !liteNeedsUpdate) { return; }


            // Interpolators advance first, so the moving and zooming flags below describe this
            // frame.
            AnimatedInterpolatorManager.update(Time.time);

            //##### ANIMATION STATE #####//

            moving = targetMoverLayerPosition != null && targetMoverLayerPosition.isAnimated;
            zooming = animatedOrtho != null && animatedOrtho.isAnimated;

            //##### CAMERA #####//

            if (zooming)
            {
                // animatedOrtho interpolates the logarithm of the size, so zoom speed is even per
                // doubling. Example: halfway from size 8 to size 2 gives exp((ln 8 + ln 2) / 2) =
                // 4.
                mapCamera.orthographicSize = Mathf.Exp(animatedOrtho.value);
            }

            //##### UPDATE #####/
            if (PreventUpdate) { return; }
            //##### CALCULS #####//

            offsetFromInitialLocation = wrapWorldPosition(offsetFromInitialLocation);

            // The camera is disabled while the scene is inactive, which also stops input. The
            // delegate is skipped during animations so gestures do not compete with them.
            if (mapCamera.enabled)
            {
                mapInput.update();

                if (inputDelegate != null && !moving && !zooming)
                {
                    inputDelegate(this);
                }
            }

            if (FullResolutionLayersCamera != null)
            {
                // Keeps the full-resolution camera at the same zoom as the map camera.
                FullResolutionLayersCamera.orthographicSize = mapCamera.orthographicSize;
            }

            DEV_testUpdate();
            UpdateBounds();

            //##### VARIOUS #####//

            screenPixelsToWorld = mapCamera.orthographicSize * 2.0f / Screen.height;
            // Ratio to the starting zoom; for example, a view zoomed out to twice the initial size
            // gives 2.
            currentScreenScale = mapCamera.orthographicSize / initialOrthographicSize;

            //##### MOUSE CALCULS #####//

            mouseQR = MapCoordConvert.worldToOddr(ScreenBounds.mouse2World(mapCamera) - worldOffset - offsetFromInitialLocation);
            // Converts the tile back to world space with the same offsets, so this is the center
            // of the hovered hexagon rather than the raw pointer.
            mouseHexaPosition = MapCoordConvert.oddrToWorld(mouseQR) + worldOffset + offsetFromInitialLocation;

            //##### PINCH SCREEN CENTER CALCULS #####//

            screenCenterQR = MapCoordConvert.worldToOddr(ScreenBounds.touch2World(screenCenterVector2, mapCamera) - worldOffset - offsetFromInitialLocation);

            if (!useLiteVersion)
            {
                //##### MOVEMENT #####//

                if (targetMoverLayerPosition.isAnimated)
                {
                    // Copies the animated pan into the offset that the layers read.
                    offsetFromInitialLocation = targetMoverLayerPosition.value;
                }

                //##### ZOOM #####//

                if (ZoomLevelUpdate == ZoomLevelUpdateMode.AtUpdate)
                {
                    // In AtUpdate mode the integer zoom level is re-checked every frame instead of
                    // at gesture end.
                    UpdateZoomLevel();
                }

                //##### LAYER ACTION #####//

                internalMoveLayers();
            }

            // All registered layers update after the offset and the bounds are current.
            applyToAllLayers(delegate(MapLayer layer)
            {
                layer.update();
            });

            //##### RENDER & END?  #####//

            if (useLiteVersion)
            {
                // The lite map renders manually each frame and, once every visible tile is loaded,
                // hides its camera and destroys itself.
                mapCamera.Render();
                if (allVisibleTilesAreLoaded())
                {
                    Debug.Log("Lite update is over");
                    liteNeedsUpdate = false;
                    mapCamera.gameObject.SetActive(false);
                    Destroy(gameObject);
                }
            }
            else
            {
                // Once all visible tiles are loaded, the timeout is cancelled and loading ends
                // early.
                if (waitForAllTilesVisible)
                {
                    if (allVisibleTilesAreLoaded())
                    {
                        CancelInvoke("allTilesReadyTimeout");
                        allTilesReadyEnd();
                    }
                }
            }

            // currentLodName is only stored at the end of Update, so the event fires on the first
            // frame the level-of-detail name differs from the previous frame's.
            if (currentLodName != MapLodManager.MapLodLevel.CurrentLodLevelName)
            {
                DispatchEvent("EVT_MAP_DID_CHANGE_LOD");
            }

            if (selectedVehicle != null)
            {
                // Runs after the layers were positioned this frame, so they catch up with the
                // followed vehicle on the next Update.
                offsetFromInitialLocation = -selectedVehicle.position;
            }

            currentLodName = MapLodManager.MapLodLevel.CurrentLodLevelName;
        }

        //##################################################################/

        public void HqUpdate()
        {

        }

        // for any callbacks
        private void internalMoveLayers()
        {
            // Each layer sits at the pan offset, lifted to its own height: islands at 1, sprites
            // at 2, faction players at 2.1.
            if (getLayer<MapLayerTerritoryIslands>() != null)
            {
                getLayer<MapLayerTerritoryIslands>().transform.position = offsetFromInitialLocation + Vector3.up * 1.0f;
            }

            if (getLayer<MapLayerSprites>() != null)
            {
                getLayer<MapLayerSprites>().transform.position = offsetFromInitialLocation + Vector3.up * 2.0f;
            }

            if (getLayer<MapLayerFactionPlayers>() != null)
            {
                getLayer<MapLayerFactionPlayers>().transform.position = offsetFromInitialLocation + Vector3.up * 2.1f;
            }
        }

        private void allTilesReadyTimeout()
        {
            Debug.Log("Map did timeout");
            allTilesReadyEnd();
        }

        private void allTilesReadyEnd()
        {
            // Cleared before the quitting check, so Update stops polling the tiles in either case.
            waitForAllTilesVisible = false;

            if (IsQuitting)
            {
                return;
            }

            // SetAsReady is reached only from the tile check in Update or from the timeout.
            SetAsReady();

            if (CommRoom.instance != null)
            {
                CommRoom.instance.ShowBottomRightLoader(false);
            }
        }

        public void SetForLowQuality()
        {
            if (FullResolutionLayersCamera == null)
            {
                // Looked up by name only on first use; later calls reuse the found camera.
                FullResolutionLayersCamera = GameObject.Find("FullResolutionCamera").GetComponent<Camera>();
            }
            if (FullResolutionLayersCamera != null)
            {
                FullResolutionLayersCamera.enabled = true;
            }

            getLayer<MapLayerTiles>().SetForLowQuality();
            getLayer<MapLayerSprites>().SetForLowQuality();
            getLayer<MapLayerTerritoryIslands>().SetForLowQuality();
            FogOfWar.Instance.UpdateForQuality();
            Instance.FrameBuffer = FrameBufferComponent.Instance.frameBuffer;

            // In low quality the map camera renders into the shared frame buffer instead of the
            // screen.
            mapCamera.targetTexture = FrameBufferComponent.Instance.frameBuffer; ;
        }

        public void SetForHighQuality()
        {
            if (FullResolutionLayersCamera == null)
            {
                FullResolutionLayersCamera = GameObject.Find("FullResolutionCamera").GetComponent<Camera>();
            }
            if (FullResolutionLayersCamera != null)
            {
                FullResolutionLayersCamera.enabled = false;
            }

            getLayer<MapLayerTiles>().SetForHighQuality();
            getLayer<MapLayerSprites>().SetForHighQuality();
            getLayer<MapLayerTerritoryIslands>().SetForHighQuality();
            FogOfWar.Instance.UpdateForQuality();

            // A null target texture makes the camera render straight to the screen.
            Instance.FrameBuffer = null;
            mapCamera.targetTexture = null;
        }

        public void ActivateMap(bool mode = true)
        {
            // Toggles both this object and the camera's object together.
            gameObject.SetActive(mode);
            mapCamera.gameObject.SetActive(mode);
        }

        public void DeactivateMap(bool takeSnapshot = false)
        {
            if (takeSnapshot)
            {
                // The snapshot is taken before deactivation, while the map is still active.
                TakeSnapshot(CommRoom.snapshot);
            }
            ActivateMap(false);
        }

        private void applyToAllLayers(Loop.ForEachFunction<MapLayer> action)
        {
            // Unwraps each dictionary entry and passes only the layer to the action.
            Loop.forEach(mapLayers, delegate(KeyValuePair<System.Type, MapLayer> pair)
            {
                action(pair.Value);
            });
        }

        /**
         * manage zoom
         */
        public void UpdateZoomLevel()
        {
            // Below three quarters of the initial size the level is left as it is. Otherwise the
            // level steps up while the size is under the upper threshold and steps down while it
            // is over the lower one. Example: at a size of 3.0 from the starting thresholds
            // 0.783203 and 1.566406, one step gives level 16 with thresholds 1.566406 and
            // 3.132812.
            if (mapCamera.orthographicSize < initialOrthographicSize * 0.75) { return; }

            bool hasSwitched = false;

            while (mapCamera.orthographicSize < currentUpLevelSwitch)
            {
                // Clamping holds the level within 1 to 17 while both thresholds keep halving or
                // doubling.
                CurrentZoomLevel = Mathf.Clamp(CurrentZoomLevel + 1, 1, 17);
                hasSwitched = true;
                currentUpLevelSwitch *= 0.5f;
                currentDownLevelSwitch *= 0.5f;
            }

            while (mapCamera.orthographicSize > currentDownLevelSwitch)
            {
                CurrentZoomLevel = Mathf.Clamp(CurrentZoomLevel - 1, 1, 17);
                hasSwitched = true;
                currentUpLevelSwitch *= 2;
                currentDownLevelSwitch *= 2;
            }

            if (hasSwitched)
            {
                // Tiles switch level and the tile server resets only when the level actually
                // changed.
                getLayer<MapLayerTiles>().switchTilesToLevel(CurrentZoomLevel);
                MapTileProvider.ResetServer();
            }
        }

        /**
         * indicate if mover is animated 
         */
        public bool moving { get; private set; }

        /**
         * indicate if zoom is animated 
         */
        public bool zooming { get; private set; }

        /**
         * current zoom level in the range [ 1, 17 ]
         */
        public static int CurrentZoomLevel { get; private set; }

        /**
         * world dimension of one screen pixel
         */
        public float screenPixelsToWorld { get; private set; }

        /**
         * initial size of visible screen area
         */
        public float initialOrthographicSize { get; private set; }

        /**
         * reference offset of world. used to optimize distance scale
         */
        public Vector3 worldOffset { get; private set; }

        /// <summary>
        /// Converts the odd-r tile to a world position and pans there.
        /// </summary>
        public void moveLayersTo(ITileCoordQr qr, float timer = 0, bool easeInOut = true)
        {
            moveLayersTo(MapCoordConvert.oddrToWorld(qr), timer, easeInOut);
        }

        /// <summary>
        /// Applies at most one wrap per call. For example, x = 70000 becomes 70000 - 131072 =
        /// -61072.
        /// </summary>
        public static Vector3 wrapWorldPosition(Vector3 position)
        {
            if (position.x < -halfMapWorldSize)
            {
                position.x += totalMapWorldSize;
            }
            else if (position.x > halfMapWorldSize)
            {
                position.x -= totalMapWorldSize;
            }
            return position;
        }

        /// <summary>
        /// The first setTarget, with a duration of 0, snaps the interpolator's start to the current
        /// offset so the animation begins where the map is. The second sets the goal -position -
        /// worldOffset over timer.
        /// </summary>
        public void moveLayersTo(Vector3 position, float timer = 0, bool easeInOut = true)
        {
            if (easeInOut)
            {
                targetMoverLayerPosition.setTarget(offsetFromInitialLocation, 0, 0, curve);
                targetMoverLayerPosition.setTarget(-position - worldOffset, timer, 0, curve);
            }
            else
            {
                targetMoverLayerPosition.setTarget(offsetFromInitialLocation);
                targetMoverLayerPosition.setTarget(-position - worldOffset, timer);
            }

            // The end callback is installed only once, and it reports the end of a drag when any
            // pan animation finishes.
            if (targetMoverLayerPosition.interpolationEndedCallback == null)
            {
                targetMoverLayerPosition.interpolationEndedCallback = delegate()
                {
                    redispatchEvent(MapInputEvents.EVENT_MapEndDrag);
                };
            }

            // A move with a duration of 0 reports the end of the drag straight away.
            if (timer == 0)
            {
                redispatchEvent(MapInputEvents.EVENT_MapEndDrag);
            }
        }

        /// <summary>
        /// Example: a size equal to initialOrthographicSize gives 17.0, four times that gives 15.0,
        /// and half of it gives 18.0.
        /// </summary>
        public float GetCurrentZoomLevel()
        {
            return ConvertOrthographicSizeToZoom(mapCamera.orthographicSize);
        }

        public void SetCurrentZoomLevel(float zoomLevel)
        {
            mapCamera.orthographicSize = ConvertZoomToOrthographicSize(zoomLevel);
        }

        public float ConvertOrthographicSizeToZoom(float orthographicSize)
        {
            return 17.0f - Mathf.Log(orthographicSize / initialOrthographicSize, 2);
        }

        public float ConvertZoomToOrthographicSize(float zoomLevel)
        {
            // The zoom is clamped to the range 2 to 18. For example, a zoom of 20 gives half the
            // initial size, and a zoom of 0 gives 32768 times the initial size.
            return initialOrthographicSize * Mathf.Pow(2, 17.0f - Mathf.Clamp(zoomLevel, 2.0f, 18.0f));
        }

        /// <summary>
        /// A negative time derives the duration from the level distance using the integer
        /// CurrentZoomLevel; for example, from 17 to 12 gives 5. A time of 0 applies the size at
        /// once.
        /// </summary>
        public void ZoomMap(float newZoomValue, float time = -1, ZoomEndCallback zoomEndCallback = null)
        {
            // The interpolator is made only once. Its end callback is set on each animated zoom,
            // so the zoomEndCallback of the latest call is the one used.
            if (animatedOrtho == null)
            {
                animatedOrtho = new FloatInterpolator(Mathf.Log(mapCamera.orthographicSize));
            }

            if (time < 0)
            {
                time = Mathf.Abs(CurrentZoomLevel - Mathf.Clamp(newZoomValue, 1, 17));
            }
            else if (time == 0)
            {
                // The immediate path fires no end callback and no end-of-zoom events.
                mapCamera.orthographicSize = ConvertZoomToOrthographicSize(newZoomValue);
                return;
            }

            animatedOrtho.interpolationEndedCallback = delegate()
            {
                if (zoomEndCallback != null)
                {
                    zoomEndCallback();
                }
                DispatchEvent("EVT_MAP_END_ANIMATED_ZOOM");
                redispatchEvent(MapInputEvents.EVENT_MapEndZoom);
            };
            // Restarts the log-space animation from the current size before setting the goal.
            animatedOrtho.setTarget(Mathf.Log(mapCamera.orthographicSize));
            animatedOrtho.setTarget(Mathf.Log(ConvertZoomToOrthographicSize(newZoomValue)), time);
        }

        ////##############################

        private void getTerritoryBounds()
        {
            // Widening adds 0.1 width on the left, 1.1 width on the right, 1.1 height below and
            // 0.1 height above. For example, screen bounds x = 0, width 10 with a tile width of 1
            // become x = -0.1, width 11.2.
            territoryBoundsHaveChanged = false;

            _bounds = ScreenBounds.getBounds(mapCamera);
            _bounds.x -= MapCoordConvert.width * 0.1f;
            _bounds.y -= MapCoordConvert.height * 1.1f;
            _bounds.width += MapCoordConvert.width * 1.2f;
            _bounds.height += MapCoordConvert.height * 1.2f;

            // Rect y maps to world z, so the top-left corner uses xMin and yMax.
            topLeft = MapCoordConvert.worldToOddr(new Vector3(bounds.xMin, 0, bounds.yMax) - worldOffset - offsetFromInitialLocation);
            bottomRight = MapCoordConvert.worldToOddr(new Vector3(bounds.xMax, 0, bounds.yMin) - worldOffset - offsetFromInitialLocation);

            // When both corners have a negative q, both are shifted by the same 262144, so their
            // difference is kept.
            if (topLeft.q < 0 && bottomRight.q < 0)
            {
                topLeft.q += 262144;
                bottomRight.q += 262144;
            }

            // All four values are compared and updated, and a single event follows if any of them
            // changed.
            if (topLeft.q != xMin)
            {
                xMin = topLeft.q;
                territoryBoundsHaveChanged = true;
            }

            if (bottomRight.q != xMax)
            {
                xMax = bottomRight.q;
                territoryBoundsHaveChanged = true;
            }

            if (topLeft.r != yMin)
            {
                yMin = topLeft.r;
                territoryBoundsHaveChanged = true;
            }

            if (bottomRight.r != yMax)
            {
                yMax = bottomRight.r;
                territoryBoundsHaveChanged = true;
            }

            if (territoryBoundsHaveChanged)
            {
                DispatchEvent(MapControlEvents.EVENT_TerritoryBoundsChanged);
            }
        }

        /**
         * this map is Master of his own events, so it's also a dispatcher that propagate its events to the world
         */
        private void redispatchEvent(string eventType)
        {
            // Local handlers run first; the event then goes to the scene's dispatcher and then to
            // the front dispatcher, in that order.
            if (eventType == MapInputEvents.EVENT_MapBeginDrag)
            {
                UIContextualHintHeader.Hide();
            }
            if (eventType == MapInputEvents.EVENT_MapPress)
                OnPressedMap();

            if (eventType == MapInputEvents.EVENT_MapRelease)
                OnReleasedMap();

            if (eventType == MapInputEvents.EVENT_MapEndZoom)
                OnEndZoomMap();

            if (eventType == MapInputEvents.EVENT_MapTouch)
                OnTouchMap();

            if (eventType == MapInputEvents.EVENT_MapEndDrag)
            {
                // The island filter is rebuilt at the end of every drag, including pans animated
                // by moveLayersTo.
                getLayer<MapLayerTerritoryIslands>().RebuildFilteredIslands();
            }
            DispatchEvent(eventType);
            frontDispatcher.DispatchEvent(eventType);
        }

        public override void OnChangeState(SceneState state)
        {
            mapCamera.enabled = state == SceneState.SceneStateActive;
            // While tiles are still awaited, updates continue even when the scene is inactive,
            // because only Update can detect that loading has finished. Otherwise updates are
            // prevented exactly when the scene is not active.
            PreventUpdate = waitForAllTilesVisible ? false : state == SceneState.SceneStateActive ? false : true;
            if (state == SceneState.SceneStateActive)
            {
                HeaderManager.GetInstance().Enable(true);
                HeaderManager.GetInstance().RestoreCameraDepth();
            }

            MapLayerSectors sectorLayer = getLayer<MapLayerSectors>();
            if (sectorLayer != null)
                sectorLayer.OnChangeMapState(state);

            // Any state change closes the side panels, the bubbles and the default-category
            // popups.
            MapLeftMenuUI.CloseAllSidePanels();
            BubbleManager.GetInstance().CloseAllBubbles();
            PopupManager.GetInstance().ClosePopupsWithCategory(Category.Default);

            MapManagerProvider.MapUIManager.enabled = state == SceneState.SceneStateActive;
            if (state != SceneState.SceneStateActive)
            {
                MapLayerSprites spriteManager = getLayer<MapLayerSprites>();
                // Sprite subscribers are dropped whenever the scene leaves the active state.
                if (spriteManager != null) { spriteManager.ClearSubscribers(); }
            }

            MapLayerTerritoryIslands islandsLayer = getLayer<MapLayerTerritoryIslands>();

            if (islandsLayer != null)
            {
                islandsLayer.enabled = state == SceneState.SceneStateActive;
                // Island NGUI elements are shown only when the layer is enabled and the level of
                // detail is showing zombies.
                islandsLayer.ShowNgui(islandsLayer.enabled && MapLodManager.MapLodLevel.IsShowingZombies);
            }

            // Each direct child of the sprite layer is toggled with the active state.
            foreach (Transform child in getLayer<MapLayerSprites>().transform)
            {
                child.gameObject.SetActive(state == SceneState.SceneStateActive);
            }

            if (controller != null)
            {
                controller.OnMapEnable(state == SceneState.SceneStateActive);
            }
        }

        //##################################################################/
        // DEV
        private void DEV_testAwake()
        {
        }

        private void DEV_testOnPluginReady()
        {
        }

        private void delayedHighlight()
        {
            Debug.Log("delayedHighlight");
        }

        private void DEV_testUpdate()
        {
        }

        // Comment "Controleur tuile" == callback de "TileLayer"
        // callbacks
        public void OnSelectTile(SOLDERA.Tile.Tile tile)
        {

        }

        public void OnDeselectTile(SOLDERA.Tile.Tile tile, SOLDERA.Tile.Tile select)
        {


        }

        public void OnMoveTile(SOLDERA.Tile.Tile tile)
        {
            // Moving an HQ tile turns on the HQ grid.
            HQUI.ShowHqGrid = true;
        }

        public void OnPlaceTile(SOLDERA.Tile.Tile tile)
        {

        }

        public void OnRestoreTile(SOLDERA.Tile.Tile tile)
        {

        }

        public void OnTapTileLayer(TileLayer tileLayer, Vector3 position)
        {

        }

        /// <summary>
        /// Moves NGUI's y into the map's z and flattens y; for example, (3, 5, 7) becomes (3, 0,
        /// 5).
        /// </summary>
        private Vector3 nguiToMap(Vector3 nguiPosition)
        {
            Vector3 pos = nguiPosition;
            pos.z = pos.y;
            pos.y = 0;

            return pos;
        }

        public void OnPanTileLayer(TileLayer tileLayer, Vector3 position)
        {
            // The HQ layer position is flattened onto the map plane and scaled by the current
            // orthographic size divided by 360, so the same NGUI shift moves further when zoomed
            // out.
            Vector3 pos = nguiToMap(tileLayer.GetPosition()) * mapCamera.orthographicSize / 360;

            // The offset is taken relative to the last known player position, or the start
            // position when none is known, so the base view stays anchored there.
            TileCoordQr anchor = locationProvider.LastKnownPosition != null ? locationProvider.LastKnownPosition : initialGeoloc;
            offsetFromInitialLocation = pos - anchor.position - worldOffset;
            // Layers are moved at once rather than waiting for the next Update.
            internalMoveLayers();

            // Shaders read the HQ pan through the global _HqOffset vector.
            Shader.SetGlobalVector("_HqOffset", pos);

            if (HqMapFrameBuffer != null)
            {
                HqMapFrameBuffer.transform.position = pos;
            }
        }

        public void OnPinchTileLayer(TileLayer tileLayer, Vector3 position, float scale)
        {
            // The size is inversely proportional to the tile layer's scale. At the default scale
            // it is 0.5625 times the initial size, and at double scale 0.28125 times.
            mapCamera.orthographicSize = initialOrthographicSize * 0.75f * 0.75f * tileLayer.GetDefaultScale() / tileLayer.GetScale();

            if (FullResolutionLayersCamera != null)
            {
                FullResolutionLayersCamera.orthographicSize = mapCamera.orthographicSize;
            }

            //position has no meaning because hq camera is centered, so we use previously stored position
            OnPanTileLayer(tileLayer, Vector3.zero);
        }

        public delegate void TerritorySelectedDelegate(ITerritory territory);
        public delegate void TextureReadyCallback();
        public delegate void ZoomEndCallback();

        //--------------------------------------------------------------------------

        public IFightAnimation fightAnimation;

        /// <summary>
        /// Screen-center pixel position cached in _onPluginReady.
        /// </summary>
        private Vector2 screenCenterVector2;

        //--------------------------------------------------------------------------

        private FloatInterpolator animatedOrtho;

        /// <summary>
        /// _bounds holds the widened screen rectangle; territoryBoundsHaveChanged records whether
        /// the latest getTerritoryBounds changed a corner value.
        /// </summary>
        private Rect _bounds;
        private bool territoryBoundsHaveChanged;

        //--------------------------------------------------------------------------

        public TextureReadyCallback OnTextureReady;

        /// <summary>
        /// Guards OnMapDidLoad so it fires once.
        /// </summary>
        private bool hasNotifiedMapDidLoad;
        /// <summary>
        /// Level-of-detail name from the previous Update, compared each frame to detect a change.
        /// </summary>
        private string currentLodName;

        /// <summary>
        /// orthoMin and orthoMax are set in _onPluginReady to half the initial size and to 65536.
        /// </summary>
        [HideInInspector]
        public float orthoMin;
        [HideInInspector]
        public float orthoMax;
        /// <summary>
        /// Updated each Update as the current size divided by the initial size.
        /// </summary>
        [HideInInspector]
        public float currentScreenScale;

        /// <summary>
        /// Chooses whether the integer zoom level is re-evaluated every frame or only when a pinch
        /// or release ends.
        /// </summary>
        public ZoomLevelUpdateMode ZoomLevelUpdate = ZoomLevelUpdateMode.AtPinchEnd;

        [HideInInspector]
        public Vector3 offsetFromInitialLocation = Vector3.zero;

        /// <summary>
        /// Starts true, so Update polls the visible tiles until allTilesReadyEnd clears it.
        /// </summary>
        private bool waitForAllTilesVisible = true;

        /// <summary>
        /// Cleared once a lite map's tiles have all loaded, which stops its updates.
        /// </summary>
        private bool liteNeedsUpdate = true;

        /// <summary>
        /// The two zoom switch thresholds start with the upper one at half the lower one, and
        /// UpdateZoomLevel halves or doubles both together, so that ratio of 2 is kept.
        /// </summary>
        private float currentUpLevelSwitch = 1.566406f / 2;
        private float currentDownLevelSwitch = 1.566406f;
        /// <summary>
        /// Holds the animated pan offset; moveLayersTo sets its targets and Update copies its value
        /// while it animates.
        /// </summary>
        private Vector3_Interpolator targetMoverLayerPosition = new Vector3_Interpolator(Vector3.zero);
    }
}
