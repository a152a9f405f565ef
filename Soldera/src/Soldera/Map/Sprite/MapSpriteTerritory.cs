/*
 * Draws one territory tile on the map and keeps it in step with its territory. Every refresh runs
 * the same chain: RefreshTerritorySprite asks MapSpriteTerritoryUtils for fresh texture names,
 * then creates, retextures or removes three sub-sprites. The highlight and main icon hang off this
 * sprite, and the secondary icon hangs off the main icon. After that it applies tint, border,
 * scale and rotation and rebuilds the NGUI countdown and title widgets. Territory events and the
 * map logic manager's upgradable-type event trigger refreshes, and destroy unregisters the same
 * listeners. Timed effects (staggered appearance, bouncing, loader rotation, move slide, selection
 * pulse) run in postProcessAnimation, which RefreshAnimations and moveFinished opt into through
 * registerAsPostProcessed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SOLDERA;
using SOLDERA.Map;
using SOLDERA.Map.Sprite;
using SOLDERA.Map.Utils;
using SOLDERA.Timer;
using SOLDERA.Sound;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;

namespace SOLDERA.Map.Sprite
{
    /// <summary>
    /// The sprite itself is created nearly invisible (0.001 wide and high) and acts as the anchor
    /// for its sub-sprites and NGUI widgets.
    /// </summary>
    public class MapSpriteTerritory : MapSprite
    {
        // Variables
        private float mainFinalScale = 1f;
        /// <summary>
        /// Multiplies the tile width to size the secondary icon, so it is 40% of a tile on each
        /// side.
        /// </summary>
        private float iconFinalScale = 0.4f;
        /// <summary>
        /// Local offset of the secondary icon relative to its parent, the main icon.
        /// </summary>
        private Vector3 iconOffset = new Vector3(0.1f,0f,-0.1f);

        /// <summary>
        /// Loader rotation turns the main icon by loaderAngleStep each time loaderTimeStep elapses:
        /// 60 degrees every 0.15 s gives a full turn in six steps, about 0.9 s.
        /// </summary>
        private float loaderCurrTime;
        private float loaderAngleStep = 60f;
        private float loaderTimeStep = 0.15f;

        /// <summary>
        /// The highlight and main icon are children of this sprite, and the secondary icon is a
        /// child of the main icon; RefreshTerritorySprite creates and removes them in that order.
        /// </summary>
        private MapSprite highlight;
        private MapSprite mainIcon;
        private MapSprite secondaryIcon;

        /// <summary>
        /// Border tint applied by RefreshBorder to an owned building.
        /// </summary>
        private Color blueBorder = MapSprite.defaultColor;
        /// <summary>
        /// Border tint applied by RefreshBorder to a HOSTILE_ZONE territory.
        /// </summary>
        private Color redBorder = new Color(0xda / 255.0f, 0x1f / 255.0f, 2f / 255.0f);
        /// <summary>
        /// Only its alpha changes, pulsed while bouncing; its RGB stays white.
        /// </summary>
        private Color mainIconColor = Color.white;

        /// <summary>
        /// Set to null by destroy, which is why the parameterless refresh and the Refresh* helpers
        /// check it first.
        /// </summary>
        private ITerritory territory;

        /// <summary>
        /// True when the highlight texture is anything other than the undefined default; it is only
        /// recomputed when the highlight texture name changes.
        /// </summary>
        private bool needHighlight;

        public long territoryId { get; private set; }
        /// <summary>
        /// Last UI state passed to RefreshTerritorySprite; the parameterless overload and
        /// activatedStateChanged reuse it.
        /// </summary>
        public TerritoryMapUIState state { get; private set; }

        /// <summary>
        /// Child references of the progress prefab, found once in initNguiProgress and cleared when
        /// SetupNGUIComponent removes the progress widget, so the next instance is looked up again.
        /// </summary>
        private UILabel nguiCountdownLabel;
        private UISprite nguiProgressIconBg;
        private UISprite nguiProgressIcon;
        private UISlider nguiProgressBar;
        private UIDepth nguiDepthManager;

        private UILabel nguiTitleLabel;
        private UILabel nguiLevelLabel;

        private UILabel nguiPromoLabel;
        private UnityEngine.Transform nguiPromoTransform;
        
        /// <summary>
        /// Resolved on every access rather than cached.
        /// </summary>
        private Plugin plg
        {
            get
            {
                return Plugin.Instance;
            }
        }
        
        private ILocalizer localizer
        {
            get
            {
                return plg.GetGameActor<ILocalizer>();
            }
        }

        /// <summary>
        /// The four lazily resolved services below fetch their actor on first use; destroy clears
        /// only the shop manager and sector provider caches.
        /// </summary>
        private Shop.IShopManager _shopManager;
        
        private Shop.IShopManager shopManager
        {
            get
            {
                if (_shopManager == null)
                {
                    _shopManager = Plugin.Instance.GetGameActor<Shop.IShopManager>();
                }

                return _shopManager;
            }
        }
        
        private ISectorProvider _sectorProvider;
        
        private ISectorProvider sectorProvider
        {
            get
            {
                if (_sectorProvider == null)
                {
                    _sectorProvider = Plugin.Instance.GetGameActor<ISectorProvider>();
                }

                return _sectorProvider;
            }
        }
        
        private Faction.IFactionsProvider _factionsProvider;
        
        private Faction.IFactionsProvider factionsProvider
        { 
            get
            {
                if (_factionsProvider == null)
                {
                    _factionsProvider = Plugin.Instance.GetGameActor<Faction.IFactionsProvider>();
                }

                return _factionsProvider;
            }
        }
        
        private IMapLogicManager _mapLogicManager;
 
        private IMapLogicManager mapLogicManager 
        {
            get 
            {
                if (_mapLogicManager == null) 
                {
                    _mapLogicManager = Plugin.Instance.GetGameActor<IMapLogicManager>();
                }
                
                return _mapLogicManager;
            }
        }

        /// <summary>
        /// Combines the base state with the highlight's and, when it exists, the main icon's
        /// animation state.
        /// </summary>
        public override bool isAnimated
        {
            get
            {
                if (mainIcon != null)
                {
                    return base.isAnimated || highlight.isAnimated || mainIcon.isAnimated;
                }

                return base.isAnimated || highlight.isAnimated;
            }
        }

        /// <summary>
        /// Set while troops are coming or have arrived; postProcessAnimation then pulses the main
        /// icon's scale and alpha.
        /// </summary>
        private bool mainIconIsBouncing;

        /// <summary>
        /// Formats the countdown label in countDownCallback.
        /// </summary>
        private IDateProvider dates;

        /// <summary>
        /// True from construction until postProcessAnimation has shown both the highlight and the
        /// main icon; meanwhile RefreshAnimations keeps them at zero scale and OnRelease does
        /// nothing.
        /// </summary>
        private bool spriteFirstRefresh;
        /// <summary>
        /// Time.time of the first refresh; the highlight grows after it and the main icon 0.1 s
        /// later.
        /// </summary>
        private float startTime;
        /// <summary>
        /// Main icon colours captured when bouncing starts, restored when it stops.
        /// </summary>
        private Color[] savedBeforeBouncingColors;
        /// <summary>
        /// True once the progress widget and its child references exist; it gates ListenToCountdown
        /// and moves the title lower.
        /// </summary>
        private bool hasLoadedCountdown;

        private UIWidget nguiProgressWidget;
        private UIWidget nguiTitleWidget;

        /// <summary>
        /// Particle objects for a running and a finished upgrade; each exists at most once, guarded
        /// in the add methods.
        /// </summary>
        private GameObject buildingUpgradeOngoingFxObject;
        private GameObject buildingUpgradeEndFxObject;
        
        /// <summary>
        /// Move animation state: position slides from 0.25 forward back to the icon's place while
        /// alpha rises from 0 to 1, both over moveBuildingAnimationTime seconds.
        /// </summary>
        private Vector3_Interpolator moveBuildingPosition;
        private ColorInterpolator moveBuildingColor;
        private bool isMovingBuilding;
        private float moveBuildingAnimationTime = 1f;

        /// <summary>
        /// Starts in the NONE UI state with no atlas.
        /// </summary>
        public MapSpriteTerritory(ITerritory territory)
            : this(territory, TerritoryMapUIState.NONE, null)
        {
        }

        /// <summary>
        /// The base sprite is named after the territory id, has no texture and sits at the
        /// territory's coordinate.
        /// </summary>
        public MapSpriteTerritory(ITerritory territory, TerritoryMapUIState state,
            UIAtlas atlas)
            : base("Territory [" + territory.TerritoryId + "]", string.Empty,
                new TileCoordQr(territory.TerritoryCoord), 0.001f, 0.001f)
        {
            spriteFirstRefresh = true;
            dates = Plugin.Instance.GetGameActor<IDateProvider>();
            this.territoryId = territory.TerritoryId;
            this.territory = territory;

            // The upgrade events feed two handlers each: a sprite refresh and a particle add or
            // remove.
            territory.AddEventListener("EVT_MAP_BUILDING_ACTIVATE_STATE_CHANGED", activatedStateChanged);
            territory.AddEventListener("EVT_MAP_BUILDING_UPGRADE_STARTED", RefreshTerritorySprite);
            territory.AddEventListener("EVT_MAP_BUILDING_UPGRADE_FINISHED", RefreshTerritorySprite);
            territory.AddEventListener("EVT_MAP_BUILDING_UPGRADE_CANCELLED", RefreshTerritorySprite);
            
            territory.AddEventListener("EVT_MAP_BUILDING_UPGRADE_STARTED", addBuildingUpgradeOngoingFx);
            territory.AddEventListener("EVT_MAP_BUILDING_UPGRADE_FINISHED", addBuildingUpgradeEndFx);
            territory.AddEventListener("EVT_MAP_BUILDING_UPGRADE_FINISHED", removeBuildingUpgradeOngoingFx);
            territory.AddEventListener("EVT_MAP_BUILDING_UPGRADE_CANCELLED", removeFx);

            territory.AddEventListener("EVT_MAP_BUILDING_MOVE_FINISHED", moveFinished);
            
            // Must run before RefreshTerritorySprite, which indexes textureNames by all three
            // keys.
            InitTextureNames(string.Empty, string.Empty, string.Empty);
            
            // First refresh, with spriteFirstRefresh still true, so the sub-sprites start hidden
            // and the appear animation is scheduled.
            RefreshTerritorySprite(territory, state);

            // Refreshes a second time when the building is already activated.
            ChangeUpgradableType(this.territory);
            mapLogicManager.AddEventListener("EVT_CHANGE_UPGRADABLE_TYPE", OnChangeUpgradableType);
        }

        /// <summary>
        /// Highlight size and NGUI offset base, 2.5% larger than a map tile in each direction.
        /// </summary>
        private static float spriteWidth = MapCoordConvert.width * 1.025f;
        private static float spriteHeight = MapCoordConvert.height * 1.025f;

        /// <summary>
        /// Called by the upgrade-started event and by RefreshAnimations for any owned building that
        /// is upgrading, so the null check keeps it to one particle object.
        /// </summary>
        public void addBuildingUpgradeOngoingFx()
        {
            if (buildingUpgradeOngoingFxObject != null)
            {
                return;
            }
            
            // Placed 5 units up and 0.1 back from the sprite.
            buildingUpgradeOngoingFxObject = LoadSpriteResource("MapFX/Particles/Particles_BuildingUpgrade",
                name + "_Particles_Dust", Vector3.up * 5f - Vector3.forward * 0.1f);
        }

        public void removeBuildingUpgradeOngoingFx()
        {
            if (buildingUpgradeOngoingFxObject != null)
            {
                UnityEngine.Object.Destroy(buildingUpgradeOngoingFxObject);
                buildingUpgradeOngoingFxObject = null;
            }
        }
        
        /// <summary>
        /// The end effect and its sound are skipped entirely unless the map scene is active.
        /// </summary>
        public void addBuildingUpgradeEndFx()
        {
            if (buildingUpgradeEndFxObject != null)
            {
                return;
            }

            if (Map.Instance.GetSceneState() != SceneState.SceneStateActive)
            {
                return;
            }

            buildingUpgradeEndFxObject = LoadSpriteResource(
                "MapFX/Particles/Particles_BuildingUpgrade_End",
                name + "_BuildingUpgradeEnd",
                Vector3.up * 5f + Vector3.forward * 0.09f
            );
            
            SoundFxManager.Instance.PlaySound(SoundIds.ANIM_UPGRADE_BUILDING_COMPLETE);
        }

        /// <summary>
        /// Runs on cancellation and on destroy, clearing both particle objects.
        /// </summary>
        public void removeFx()
        {
            removeBuildingUpgradeOngoingFx();
            
            if (buildingUpgradeEndFxObject != null)
            {
                UnityEngine.Object.Destroy(buildingUpgradeEndFxObject);
                buildingUpgradeEndFxObject = null;
            }
        }

        /// <summary>
        /// Shrinks the main icon to 0.75 over 0.15 s while pressed.
        /// </summary>
        public override void OnPress()
        {
            if (mainIcon != null)
            {
                mainIcon.scaleTo(Vector3.one * 0.75f, 0.15f, 0f,
                    AnimatedInterpolationMode.EaseInOut);
            }
        }

        /// <summary>
        /// Snaps back to the final scale, then bounces toward 1.2 times it over 0.25 s; with
        /// mainFinalScale 0.8 the target is 0.96.
        /// </summary>
        public override void OnRelease()
        {
            if (mainIcon != null && !spriteFirstRefresh)
            {
                mainIcon.scaleTo(Vector3.one * mainFinalScale, 0f, 0f,
                    AnimatedInterpolationMode.EaseInOut);
                mainIcon.scaleTo(Vector3.one * 1.2f * mainFinalScale, 0.25f, 0f,
                    AnimatedInterpolationMode.Bounce);
            }
        }

        /// <summary>
        /// Unregisters the same handler pairs the constructor added, then drops the territory so
        /// later refresh calls return early.
        /// </summary>
        public override void destroy()
        {
            base.destroy();

            if (territory != null)
            {
                // Same name SetupNGUIComponent uses for the title widget.
                string containerName = "Title_" + territory.TerritoryId.ToString();

                removeNguiComponent(containerName);

                nguiTitleWidget = null;

                removeFx();

                territory.RemoveEventListener("EVT_MAP_BUILDING_ACTIVATE_STATE_CHANGED", activatedStateChanged);
                territory.RemoveEventListener("EVT_MAP_BUILDING_UPGRADE_STARTED", RefreshTerritorySprite);
                territory.RemoveEventListener("EVT_MAP_BUILDING_UPGRADE_FINISHED", RefreshTerritorySprite);
                territory.RemoveEventListener("EVT_MAP_BUILDING_UPGRADE_CANCELLED", RefreshTerritorySprite);
                
                territory.RemoveEventListener("EVT_MAP_BUILDING_UPGRADE_STARTED", addBuildingUpgradeOngoingFx);
                territory.RemoveEventListener("EVT_MAP_BUILDING_UPGRADE_FINISHED", addBuildingUpgradeEndFx);
                territory.RemoveEventListener("EVT_MAP_BUILDING_UPGRADE_FINISHED", removeBuildingUpgradeOngoingFx);
                territory.RemoveEventListener("EVT_MAP_BUILDING_UPGRADE_CANCELLED", removeFx);

                territory.RemoveEventListener("EVT_MAP_BUILDING_MOVE_FINISHED", moveFinished);
                
                territory = null;
            }

            // Reading mapLogicManager resolves the actor again if it was never fetched.
            if (mapLogicManager != null)
            {
                mapLogicManager.RemoveEventListener("EVT_CHANGE_UPGRADABLE_TYPE", OnChangeUpgradableType);
            }
            
            _shopManager = null;
            _sectorProvider = null;
        }

        /// <summary>
        /// Reruns the refresh with the stored state when the building's activation flips.
        /// </summary>
        public void activatedStateChanged()
        {
            RefreshTerritorySprite(territory, state);
        }

        /// <summary>
        /// Only the first call builds the dictionary; later calls leave existing names in place.
        /// </summary>
        private void InitTextureNames(string main, string highlight, string icon)
        {
            if (textureNames != null)
            {
                return;
            }

            textureNames = new Dictionary<string, string>();
            textureNames.Add(MapSpriteTerritoryUtils.MAIN_SPRITE, main);
            textureNames.Add(MapSpriteTerritoryUtils.HIGHLIGHT_SPRITE, highlight);
            textureNames.Add(MapSpriteTerritoryUtils.ICON_SPRITE, icon);
        }

        /// <summary>
        /// Checks the territory it is given but refreshes this sprite's own territory, so any event
        /// whose territory has an activated building triggers a refresh here.
        /// </summary>
        private void ChangeUpgradableType(ITerritory territory)
        {
            if (territory != null && territory.BuildingOwned != null &&
                territory.BuildingOwned.IsActivated)
            {
                RefreshTerritorySprite();
            }
        }

        private void OnChangeUpgradableType(IEventData data)
        {
            // Events that are not MapEvent are ignored.
            if (!(data is MapEvent))
            {
                return;
            }

            MapEvent mapEvent = data as MapEvent;

            ITerritory tempTerritory = mapEvent.Territory;
            ChangeUpgradableType(tempTerritory);
        }

        private Dictionary<string, string> textureNames;

        /// <summary>
        /// Reset then fill: all three names are cleared (highlight to the undefined default) before
        /// MapSpriteTerritoryUtils writes the new ones, so a slot it leaves alone ends up empty and
        /// its sub-sprite is removed.
        /// </summary>
        public void RefreshTerritorySprite(ITerritory territory, TerritoryMapUIState uiState)
        {
            state = uiState;

            // Kept so the highlight is only retextured, and needHighlight recomputed, when its
            // name actually changes.
            string previousHighlightTexName = textureNames[MapSpriteTerritoryUtils.HIGHLIGHT_SPRITE];

            // clear the main icon first
            textureNames[MapSpriteTerritoryUtils.MAIN_SPRITE] = string.Empty;

            // get default highlight (undefined)
            textureNames[MapSpriteTerritoryUtils.HIGHLIGHT_SPRITE] =
                MapSpriteTerritoryUtils.TEX_HIGHLIGHT_UNDEFINED;

            // clear secondary icon
            textureNames[MapSpriteTerritoryUtils.ICON_SPRITE] = string.Empty;

            // get main textures with the logic
            MapSpriteTerritoryUtils.RefreshTextureNames(territory, uiState, ref textureNames,
                MapController.Instance.IsMovingBuilding);

            // check if new tex is different
            if (textureNames[MapSpriteTerritoryUtils.HIGHLIGHT_SPRITE] !=
                previousHighlightTexName)
            {
                // Index offsets 4, 8 and 12 are passed for the highlight, main icon and secondary
                // icon respectively.
                RefreshSubSprite(ref highlight, this, MapSpriteTerritoryUtils.HIGHLIGHT_SPRITE, 4,
                    Vector3.zero, spriteWidth, spriteHeight);
                needHighlight = (textureNames[MapSpriteTerritoryUtils.HIGHLIGHT_SPRITE] !=
                                MapSpriteTerritoryUtils.TEX_HIGHLIGHT_UNDEFINED);
            }

            // The main icon needs both an existing highlight and a non-empty texture name;
            // otherwise it is removed.
            if (highlight != null
                && !NeedToRemoveSubSprite(MapSpriteTerritoryUtils.MAIN_SPRITE))
            {
                RefreshSubSprite(ref mainIcon, this, MapSpriteTerritoryUtils.MAIN_SPRITE, 8,
                    Vector3.zero, MapCoordConvert.width, MapCoordConvert.width);
            }
            else
            {
                RemoveSubSprite(ref mainIcon, MapSpriteTerritoryUtils.MAIN_SPRITE, this);
            }

            // The secondary icon is attached to the main icon, so it needs one.
            if (mainIcon != null
                && !NeedToRemoveSubSprite(MapSpriteTerritoryUtils.ICON_SPRITE))
            {
                RefreshSubSprite(ref secondaryIcon, mainIcon, MapSpriteTerritoryUtils.ICON_SPRITE, 12,
                    iconOffset, MapCoordConvert.width * iconFinalScale, MapCoordConvert.width * iconFinalScale);
            }
            else
            {
                RemoveSubSprite(ref secondaryIcon, MapSpriteTerritoryUtils.ICON_SPRITE, mainIcon);
            }

            // Tint runs before border, so for an owned building the border's fx colour replaces
            // the white set by tint; the animation step uses the sub-sprites just built.
            RefreshTint(territory);
            RefreshBorder(territory);
            RefreshAnimations(territory);
            SetupNGUIComponent(territory, uiState);
        }

        /// <summary>
        /// Entry point for event handlers; uses the stored territory and state and does nothing
        /// after destroy.
        /// </summary>
        public void RefreshTerritorySprite()
        {
            if(territory == null)
            {
                return;
            }
            RefreshTerritorySprite(territory, state);
        }

        /// <summary>
        /// An empty or null texture name means the sub-sprite should not exist.
        /// </summary>
        private bool NeedToRemoveSubSprite(string id)
        {
            string texName = textureNames[id];
            if (String.IsNullOrEmpty(texName))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates the sub-sprite on first use and only swaps its texture afterwards; a null parent
        /// falls back to this sprite.
        /// </summary>
        private void RefreshSubSprite(ref MapSprite subsprite, MapSprite parent, string id,
            int indexOffset, Vector3 localOffset, float width = 1f, float height = 1f)
        {
            if (parent == null)
            {
                parent = this;
            }

            if (subsprite == null)
            {
                subsprite = new MapSprite(name + " " + id, textureNames[id],
                    localOffset, width, height);
                subsprite.SetIndexOffset(indexOffset);

                parent.addChild(id, subsprite);
                
                if (id == MapSpriteTerritoryUtils.MAIN_SPRITE)
                {
                    // Only the main icon gets a border when created; RefreshBorder decides its
                    // colour afterwards.
                    subsprite.setBorder(true);
                }
            }
            else
            {
                subsprite.setTexture(textureNames[id]);
            }
        }
        /// <summary>
        /// Detaches and destroys the sub-sprite and its children, then nulls the caller's field
        /// through ref so the next refresh recreates it.
        /// </summary>
        private void RemoveSubSprite(ref MapSprite subsprite, string id, MapSprite parent)
        {
            if (parent == null)
            {
                return;
            }

            if (subsprite == null)
            {
                return;
            }

            subsprite.removeAllChildren();

            parent.removeChild(id);

            // Hard reset the Mapsprite
            subsprite.destroy();
            subsprite = null;
        }

        /// <summary>
        /// HOSTILE_ZONE gets the red border, BUILDING_OWNED the blue one, and every other state has
        /// the border turned off.
        /// </summary>
        private void RefreshBorder(ITerritory territory)
        {
            if (territory == null)
            {
                return;
            }

            if(mainIcon == null){
                return;
            }

            TerritoryStateType type = territory.TerritoryStateType;

            if (type == TerritoryStateType.HOSTILE_ZONE)
            {
                mainIcon.setBorder(true);
                mainIcon.setFxColor(redBorder, 0f);
            }
            else if (type == TerritoryStateType.BUILDING_OWNED)
            {
                mainIcon.setBorder(true);
                mainIcon.setFxColor(blueBorder, 0f);
            }
            else
            {
                mainIcon.setBorder(false);
            }
        }

        /// <summary>
        /// The transition is reset to 0 on every refresh and set to 1 with a white fx colour only
        /// for an owned building that is not activated.
        /// </summary>
        private void RefreshTint(ITerritory territory)
        {
            if (territory == null)
            {
                return;
            }

            if (mainIcon == null)
            {
                return;
            }

            TerritoryStateType type = territory.TerritoryStateType;
            
            mainIcon.setTransition(0f, 0f);

            if (type == TerritoryStateType.BUILDING_OWNED && !territory.BuildingOwned.IsActivated)
            {
                mainIcon.setFxColor(Color.white, 0f);
                mainIcon.setTransition(1f, 0f);
            }
        }

        /// <summary>
        /// Picks the main icon's final scale and starts the effects for the current state.
        /// BUILDING_OWNED and SCOUTABLE use 1, LOADING uses 0.6 (overriding the 0.8 set a step
        /// earlier), and every other state uses 0.8.
        /// </summary>
        private void RefreshAnimations(ITerritory territory)
        {
            if (territory == null)
            {
                return;
            }

            TerritoryStateType type = territory.TerritoryStateType;

            mainFinalScale = 1f;

            if (type != TerritoryStateType.BUILDING_OWNED &&
               type != TerritoryStateType.SCOUTABLE)
            {
                mainFinalScale = 0.8f;
            }

            if (type == TerritoryStateType.LOADING)
            {
                mainFinalScale = 0.6f;
            }
            
            if (type == TerritoryStateType.BUILDING_OWNED && territory.BuildingOwned.IsUpgrading)
            {
                addBuildingUpgradeOngoingFx();
            }

            // The highlight stays at zero on the first refresh so postProcessAnimation can grow
            // it, and also when no highlight texture is set.
            highlight.scaleTo((spriteFirstRefresh || !needHighlight) ? Vector3.zero : Vector3.one, 0f, 0f,
                AnimatedInterpolationMode.EaseInOut);

            bool needToRegisterAsPostProcessed = false;

            // Skipped while a move animation runs, so these instant scale and rotation changes do
            // not fight the interpolated values.
            if (highlight != null && !isMovingBuilding)
            {
                if (mainIcon != null)
                {
                    mainIcon.scaleTo(Vector3.one * mainFinalScale, 0f, 0f,
                        AnimatedInterpolationMode.EaseInOut);
                }

                // On the first refresh the icon is hidden too and the appear timers restart from
                // now.
                if (spriteFirstRefresh)
                {
                    needToRegisterAsPostProcessed = true;

                    if (mainIcon != null)
                    {
                        mainIcon.scaleTo(Vector3.zero, 0f, 0f,
                            AnimatedInterpolationMode.EaseInOut);
                    }

                    highlightHasAppeared = mainIconHasAppeared = false;
                    startTime = Time.time;
                }

                // LOADING turns on the stepped rotation in postProcessAnimation; any other state
                // resets the angle to 0 and stops it.
                if (type == TerritoryStateType.LOADING)
                {
                    needToRegisterAsPostProcessed = true;
                    this.needRotate = true;
                }
                else
                {
                    if (mainIcon != null)
                    {
                        mainIcon.rotateTo(0f, 0f, AnimatedInterpolationMode.EaseInOut);
                    }
                    this.needRotate = false;
                }
            }

            if (mainIcon != null)
            {
                // Troops coming or arrived make the main icon bounce.
                bool isTroopComingOrArrived = (type == TerritoryStateType.HOSTILE_ZONE_TROOPS_COMING ||
                    type == TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED);

                if (isTroopComingOrArrived)
                {
                    needToRegisterAsPostProcessed = true;
                    // Colours are captured only on the transition into bouncing, so later
                    // refreshes do not save the already pulsed alpha.
                    if (!mainIconIsBouncing)
                    {
                        savedBeforeBouncingColors = mainIcon.getColors();
                    }
                    mainIconIsBouncing = true;
                }
                else
                {
                    mainIconIsBouncing = false;
                    // Leaving the bouncing state puts back the saved colours.
                    mainIcon.setFxColors(savedBeforeBouncingColors, 0f);
                }
            }

            // Registered only when an effect needs per-frame work: first appearance, loading
            // rotation or bouncing.
            if (needToRegisterAsPostProcessed)
            {
                registerAsPostProcessed();
            }
        }

        /// <summary>
        /// Shows a progress widget for an upgrading owned building or a coming troop or scout
        /// vehicle, removes it otherwise, and rebuilds the title on every call.
        /// </summary>
        private void SetupNGUIComponent(ITerritory territory,
            TerritoryMapUIState uiState)
        {
            if (territory == null)
            {
                return;
            }

            TerritoryStateType type = territory.TerritoryStateType;

            // Same name in every branch, so the removal branch finds the widget created by the
            // others.
            string progressName = "Countdown_" + territory.TerritoryId.ToString();

            if (type == TerritoryStateType.BUILDING_OWNED && territory.BuildingOwned.IsUpgrading)
            {
                initNguiProgress(progressName, "TerritoryProgress",
                    countDownCallback, type, uiState);
                // Subscribes to one-second ticks and fills totalTime and remainingTime at once, so
                // the first callback already has values.
                ListenToCountdown(territory.BuildingOwned.Countdown);
                
                // An upgrading building without an active level is being built for the first time
                // and shows the construction icon.
                if (territory.BuildingOwned.ActiveLevel == null && nguiProgressIcon != null)
                {
                    nguiProgressIcon.spriteName = "icon_construction";
                }
            }
            else if (type == TerritoryStateType.HOSTILE_ZONE_TROOPS_COMING
                || type == TerritoryStateType.SCOUT_VEHICLE_COMING)
            {
                // Yields TerritoryProgressTroops or TerritoryProgressScout.
                string name = "TerritoryProgress" 
                    + (type == TerritoryStateType.HOSTILE_ZONE_TROOPS_COMING ? "Troops" : "Scout");

                initNguiProgress(progressName, name,
                    countDownCallback, type, uiState);

                ListenToCountdown(territory.VehicleComing.Vehicle.TravelCountdown);

                ISector sector = sectorProvider.GetSector(territory.SectorId);

                // The starter pack pass takes priority over the faction leader bonus; with a ratio
                // of 0.25 the label reads "-25%". With neither, the promo is hidden.
                if (shopManager.HasStarterPackPass)
                {
                    if(null != nguiPromoTransform && null != nguiPromoLabel)
                    {
                        nguiPromoTransform.gameObject.SetActive(true);

                        nguiPromoLabel.text = "-" + (shopManager.ScoutTimePassPromoRatio * 100d) + "%";
                    }
                }
                else if (null != sector && sector.IsMyFactionLeaderOnSector)
                {
                    if(null != nguiPromoTransform && null != nguiPromoLabel)
                    {
                        nguiPromoTransform.gameObject.SetActive(true);

                        nguiPromoLabel.text = "-" + (factionsProvider.FactionSectorLeaderReward.ScoutDurationCoeff * 100d) + "%";
                    }
                }
                else if (null != nguiPromoTransform)
                {
                    nguiPromoTransform.gameObject.SetActive(false);
                }
            }
            else
            {
                // Clears every cached child reference and hasLoadedCountdown so a later progress
                // widget is built and looked up afresh.
                if (null != nguiPromoTransform)
                {
                    nguiPromoTransform.gameObject.SetActive(false);
                }

                removeNguiComponent(progressName);

                hasLoadedCountdown = false;
                nguiDepthManager = null;
                nguiProgressBar = null;
                nguiCountdownLabel = null;
                nguiProgressIconBg = null;
                nguiProgressIcon = null;
                nguiPromoTransform = null;
                nguiPromoLabel = null;

                if (nguiProgressWidget != null)
                {
                    MapTimerVisibilityManager.Unregister(nguiProgressWidget.gameObject);
                }
            }

            // The title is removed and recreated on each refresh; it only appears for a selected
            // owned building.
            string titleName = "Title_" + territory.TerritoryId.ToString();

            removeNguiComponent(titleName);

            nguiTitleWidget = null;

            if (uiState == TerritoryMapUIState.SELECTED && type == TerritoryStateType.BUILDING_OWNED)
            {
                initNguiTitle(titleName, "TerritoryTitle", territory.BuildingOwned);
            }
        }

        /// <summary>
        /// Builds the widget and caches its children only once per lifetime of hasLoadedCountdown;
        /// later calls only reorder depth.
        /// </summary>
        private void initNguiProgress(string name, string prefabName,
            MapSprite.NguiComponentCallback callback, TerritoryStateType state, TerritoryMapUIState uiState)
        {
            if (!hasLoadedCountdown)
            {
                // 0.4 of the sprite height forward.
                Vector3 localOffset = Vector3.forward * spriteHeight * 0.4f; // bottom of the building

                nguiProgressWidget = instantiateNguiComponent(name, prefabName, callback, localOffset);
                MapTimerVisibilityManager.Register(nguiProgressWidget.gameObject);
                setNguiComponentFixedOffset(name, true);

                UnityEngine.Transform transform = nguiProgressWidget.transform;

                // Scout Progress need a delay to grow to have a smooth time countdown
                if (prefabName == "TerritoryProgressScout")
                {
                    transform.localScale = Vector3.zero;
                }

                // Children are found by the names ProgressBar, Label, Icon, Sprite and Promo
                // inside the prefab.
                if (nguiDepthManager == null)
                {
                    nguiDepthManager = transform.GetComponent<UIDepth>();
                }

                if (nguiProgressBar == null)
                {
                    nguiProgressBar = transform.FindChild("ProgressBar").GetComponent<UISlider>();
                }

                if (nguiCountdownLabel == null)
                {
                    nguiCountdownLabel = nguiProgressBar.transform.FindChild("Label").GetComponent<UILabel>();
                }

                if (nguiProgressIconBg == null)
                {
                    nguiProgressIconBg = transform.FindChild("Icon").GetComponent<UISprite>();
                }

                if (nguiProgressIcon == null)
                {
                    nguiProgressIcon = nguiProgressIconBg.transform.FindChild("Sprite").GetComponent<UISprite>();
                }

                if (nguiPromoTransform == null)
                {
                    // Promo is looked up without assuming it exists; the label lookup and later
                    // uses check it for null.
                    nguiPromoTransform = transform.transform.FindChild("Promo");
                }

                if (nguiPromoLabel == null && null != nguiPromoTransform)
                {
                    nguiPromoLabel = nguiPromoTransform.GetComponentInChildren<UILabel>();
                }

                hasLoadedCountdown = true;
            }

            // every time the level is selected, we need to refresh the order of the board
            // so that it has correct layer.
            if (uiState == TerritoryMapUIState.SELECTED)
            {
                // Brings the widget on top every time the tile is selected.
                nguiDepthManager.BringOnTop();
            }
        }

        /// <summary>
        /// Placed at 0.7 of the sprite height when a progress widget exists and at 0.4 otherwise,
        /// so the two do not overlap.
        /// </summary>
        private void initNguiTitle(string name, string prefabName, IBuildingOwned buildingOwned)
        {
            Vector3 localOffset = hasLoadedCountdown ?
                Vector3.forward * spriteHeight * 0.7f : // should stack beneath timer if timer is present
                Vector3.forward * spriteHeight * 0.4f; // bottom of the building

            nguiTitleWidget = instantiateNguiComponent(name, prefabName, null, localOffset);
            setNguiComponentFixedOffset(name, true);

            UnityEngine.Transform transform = nguiTitleWidget.transform;

            nguiTitleLabel = transform.FindChild("Title").GetComponent<UILabel>();
            nguiLevelLabel = nguiTitleLabel.transform.FindChild("Level").GetComponent<UILabel>();

            nguiTitleLabel.text = localizer.GetLocalizedText("LABEL_BUILDING", "Building");

            // A building without an active level, or one that is upgrading, shows the construction
            // text instead of its level.
            if (buildingOwned.ActiveLevel == null || buildingOwned.IsUpgrading)
            {
                nguiLevelLabel.text = localizer.GetLocalizedText(
                    "LABEL_UNDER_CONSTRUCTION",
                    "Under construction");
            }
            else
            {
                nguiLevelLabel.text = localizer.GetLocalizedText(
                    "HQ_TILE_VEHICLE_LEVEL",
                    new string[] { buildingOwned.ActiveLevel.LevelName },
                    "lvl. {0}");
            }
        }

        /// <summary>
        /// Updates the bar and label from the values last set by OnUpdateCountdown.
        /// </summary>
        private void countDownCallback(UIWidget nguiCountdown)
        {
            if (nguiProgressBar != null && nguiCountdownLabel != null)
            {
                // to prevent dividing by zero
                if (totalTime == 0f)
                {
                    nguiProgressBar.value = 0f;
                }
                else
                {
                    // Fraction elapsed: total 100 s with 25 s remaining gives 0.75; clamping keeps
                    // it within 0..1 when remaining is above total or below zero.
                    nguiProgressBar.value = Mathf.Clamp01((totalTime - remainingTime) / totalTime);
                }

                // The cast drops the fraction, so 59.9 s shows as 59 s.
                TimeSpan timeSpan = DateUtils.GetSecondsToTimeSpan((int)remainingTime); 

                nguiCountdownLabel.text = dates.GetTimeSpanToLocalizedString(timeSpan);
            }
        }

        private float totalTime;
        private float remainingTime;

        /// <summary>
        /// Does nothing until the progress widget has been loaded.
        /// </summary>
        private void ListenToCountdown(Countdown countdown)
        {
            if (hasLoadedCountdown)
            {
                countdown.AddTickListener(OnUpdateCountdown, TickInterval.SECOND_1);
                OnUpdateCountdown(countdown);
            }
        }

        /// <summary>
        /// Stores the full duration and the time left in seconds.
        /// </summary>
        private void OnUpdateCountdown(Countdown countdown)
        {
            totalTime = (float)countdown.GetTimeSpan().TotalSeconds;
            remainingTime = (float)countdown.GetTimeSpanToEnd().TotalSeconds;
        }

        /// <summary>
        /// Plays the arrival after a building move: the main icon slides in from 0.25 forward and
        /// fades in over one second, and isMovingBuilding clears when the position interpolation
        /// ends.
        /// </summary>
        private void moveFinished()
        {
            Debug.Log("MOVE FINISHED");

            isMovingBuilding = true;

            if (mainIcon != null)
            {
                this.moveBuildingPosition = new Vector3_Interpolator(
                    mainIcon.position + Vector3.forward * 0.25f);
                moveBuildingPosition.setTarget(mainIcon.position, moveBuildingAnimationTime);
                moveBuildingPosition.interpolationEndedCallback = delegate ()
                {
                    isMovingBuilding = false;
                };

                // Uses the first colour of the main icon, with alpha animated from 0 to 1.
                Color initialColor = mainIcon.getColors()[0];
                initialColor.a = 0f;

                this.moveBuildingColor = new ColorInterpolator(initialColor);

                initialColor.a = 1f;
                moveBuildingColor.setTarget(initialColor, moveBuildingAnimationTime);

                registerAsPostProcessed();
            }
            else
            {
                isMovingBuilding = false;
            }

            if (buildingUpgradeOngoingFxObject != null)
            {
                // Keeps the particle objects at the same offsets from the sprite's position as
                // when they were created.
                buildingUpgradeOngoingFxObject.transform.localPosition = position + Vector3.up * 5f - Vector3.forward * 0.1f;
            }
            
            if (buildingUpgradeEndFxObject != null)
            {
                buildingUpgradeEndFxObject.transform.localPosition = position + Vector3.up * 5f - Vector3.forward * 0.09f;
            }
        }

        /// <summary>
        /// Appearance flags for the staggered first show; both must be set before
        /// spriteFirstRefresh clears.
        /// </summary>
        private bool mainIconHasAppeared;
        private bool highlightHasAppeared;
        private bool needRotate;

        /// <summary>
        /// Applies the timed effects driven by Time.time. During a move only the slide and fade
        /// run; otherwise it handles the staggered appearance, bouncing, loader rotation and
        /// selection pulse.
        /// </summary>
        public override void postProcessAnimation()
        {
            // NGUI Animation

            scaleAllNguiComponents(Vector3.one * 0.75f / getClampedScale());

            // Clamped sine with a period of about 1.57 s: it pulses from 0 to 1 and back for about
            // 0.79 s, then rests at 0 for the other half.
            float sd1 = Mathf.Clamp01(Mathf.Sin(Time.time * 4f));
            // Custom Animation

            if (isMovingBuilding)
            {
                // The move animation overrides the icon's position, scale and colour and skips
                // every other effect this frame.
                mainIcon.position = this.moveBuildingPosition.value;
                mainIcon.scaleTo(Vector3.one, 0f, 0f, AnimatedInterpolationMode.EaseInOut);
                mainIcon.setFxColor(moveBuildingColor.value, 0f);

                return;
            }

            // The highlight grows right after startTime, but only when there is a highlight
            // texture; the flag is set either way.
            if (!highlightHasAppeared && spriteFirstRefresh &&
               Time.time > startTime)
            {
                if (needHighlight)
                {
                    highlight.scaleTo(Vector3.one, 0.2f, 0f,
                        AnimatedInterpolationMode.EaseInOut);
                }
                highlightHasAppeared = true;
            }

            // The main icon grows 0.1 s after the highlight, to its final scale over 0.2 s.
            if (!mainIconHasAppeared && spriteFirstRefresh && mainIcon != null &&
               Time.time > (startTime + 0.1f))
            {
                mainIcon.scaleTo(Vector3.one * mainFinalScale, 0.2f, 0f,
                    AnimatedInterpolationMode.EaseInOut);
                mainIconHasAppeared = true;
            }

            // At the pulse peak a 0.8 final scale becomes 0.88 and alpha drops to 0.2.
            if (mainIconIsBouncing && mainIcon != null)
            {
                mainIcon.scaleTo(Vector3.one * mainFinalScale * Mathf.Lerp(1f, 1.1f, sd1), 0f, 0f,
                    AnimatedInterpolationMode.EaseInOut);
                mainIconColor.a = Mathf.Lerp(1f, 0.2f, sd1);
                mainIcon.setFxColor(mainIconColor, 0f);
            }
            // Accumulates frame time and rotates one 60-degree step every time 0.15 s has passed.
            if (needRotate && mainIcon != null)
            {
                loaderCurrTime += Time.deltaTime;
                if (loaderCurrTime >= loaderTimeStep)
                {
                    loaderCurrTime = 0f;
                    mainIcon.rotateBy(loaderAngleStep, 0f,
                        AnimatedInterpolationMode.EaseInOut);
                }
            }

            if (mainIconHasAppeared && highlightHasAppeared)
            {
                spriteFirstRefresh = false;
            }

            // The selected highlight breathes between 0.975 and 1.025 with a period of about 1.26
            // s; the secondary icon follows the bounce when bouncing and the breathing otherwise.
            if (state == TerritoryMapUIState.SELECTED)
            {
                highlight.scaleTo(Vector3.one * Mathf.Lerp(0.975f, 1.025f,
                    (Mathf.Sin(Time.time * 5f) + 1f) * 0.5f), 0f, 0f,
                    AnimatedInterpolationMode.EaseInOut);
                if (secondaryIcon != null)
                {
                    if(mainIconIsBouncing)
                    {
                        secondaryIcon.scaleTo(Vector3.one * mainFinalScale * Mathf.Lerp(1f, 1.1f, sd1), 0f, 0f,
                            AnimatedInterpolationMode.EaseInOut);
                    }else
                    {
                        secondaryIcon.scaleTo(Vector3.one * Mathf.Lerp(0.975f, 1.025f,
                            (Mathf.Sin(Time.time * 5f) + 1f) * 0.5f), 0f, 0f,
                            AnimatedInterpolationMode.EaseInOut);
                    }
                }
            }
        }

        /// <summary>
        /// Scratch vectors reused by drawGizmos; y stays 1 for the box height.
        /// </summary>
        private Vector3 dimensions = Vector3.up;
        private Vector3 pos = Vector3.zero;

        /// <summary>
        /// Only for the map camera: draws wire boxes for the highlight in blue, this sprite in
        /// magenta and the secondary icon in yellow, mapping each bounds centre y to world z.
        /// </summary>
        public override void drawGizmos()
        {
            if (UnityEngine.Camera.current != map.mapCamera)
            {
                return;
            }
            dimensions.x = highlight.bounds.width;
            dimensions.z = highlight.bounds.height;
            pos.x = highlight.bounds.center.x;
            pos.z = highlight.bounds.center.y;
            Gizmos.color = Color.blue;
            Gizmos.DrawWireCube(pos + map.offsetFromInitialLocation, dimensions);

            dimensions.x = bounds.width;
            dimensions.z = bounds.height;
            pos.x = bounds.center.x;
            pos.z = bounds.center.y;
            Gizmos.color = Color.magenta;
            Gizmos.DrawWireCube(pos + map.offsetFromInitialLocation, dimensions);

            if (secondaryIcon != null)
            {
                dimensions.x = secondaryIcon.bounds.width;
                dimensions.z = secondaryIcon.bounds.height;
                pos.x = secondaryIcon.bounds.center.x;
                pos.z = secondaryIcon.bounds.center.y;
                Gizmos.color = Color.yellow;
                Gizmos.DrawWireCube(pos + map.offsetFromInitialLocation, dimensions);
            }
        }
    }
}
