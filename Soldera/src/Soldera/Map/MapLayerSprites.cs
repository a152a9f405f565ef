/*
 * Drives the map's main sprite layer. initSubscribers creates territory, vehicle, marker,
 * motion-line and debug subscribers, and wires all but the motion-line one to AddSpriteData and
 * RemoveSpriteData, so sprites they add or drop reach the base layer's data. The refresh methods
 * turn game state (territories, incoming vehicles, the location marker) into register and
 * unregister calls, with MapSpriteTerritoryUtils.TerritoryNeedsNoSprite deciding whether a
 * territory gets a sprite. initSubscribers must have run before the public methods are used, since
 * only the marker subscriber is null-checked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SOLDERA.Map.Sprite;
using SOLDERA.Map.Utils;
using UnityEngine;

namespace SOLDERA.Map
{
    public class MapLayerSprites : MapLayerSpriteBase
    {
        public const SpriteLayerTag DefaultSpriteLayerTag = SpriteLayerTag.Territories;
        
        private MapTerritorySpriteSubscriber territorySubscriber;
        private MapVehicleSpriteSubscriber vehicleSuscriber;
        private MapMarkerSpriteSubscriber markerSubscriber;
        private MapMotionLineSubscriber motionLineSubscriber;
        private MapSpriteDebugSubscriber debugSubscriber; // debug
        public const string MapLayerSpritesName = "Map Layer Sprites";

        public MapLayerSprites() { }

        /// <summary>
        /// Clears territory and vehicle sprites before the base clear; marker, motion-line and
        /// debug sprites are not touched here.
        /// </summary>
        protected override void Clear()
        {
            territorySubscriber.ClearSprites();
            vehicleSuscriber.ClearSprites();
            base.Clear();
        }

        /// <summary>
        /// Unregisters the same two subscribers that destroySubscribers does.
        /// </summary>
        public override void ClearSubscribers()
        {
            territorySubscriber.UnregisterAll();
            vehicleSuscriber.UnregisterAll();
        }

        public void RefreshLocationMarker(TileCoordQr coord)
        {
            if (markerSubscriber != null)
                markerSubscriber.RefreshLocationMarker(coord);
        }

        public MapSpriteLocationMarker GetLocationMarker()
        {
            if (markerSubscriber != null)
                return markerSubscriber.LocationMarker;
            return null;
        }

        public void RefreshTerritories(List<ITerritory> territories)
        {
            // Find all the territories to either change or remove.
            if (useSprites == true)
            {
                // Sprites are first culled against the screen bounds and offset, with
                // spritesToRemove reused as the output list, and then the given territories are
                // registered. When useSprites is false nothing happens.
                territorySubscriber.FindSpritesToRemove(ref spritesToRemove, ZZMap.screenBounds, ZZMap.offsetFromInitialLocation);
                territorySubscriber.RemoveSprites(spritesToRemove);

                // Add all the territories and maintain their state.
                int count = territories.Count;
                for (int i = 0; i < count; ++i)
                {
                    // The bulk refresh tests against TerritoryMapUIState.NONE, so territories that
                    // need no sprite in the default UI state are skipped.
                    if (MapSpriteTerritoryUtils.TerritoryNeedsNoSprite(territories[i].TerritoryStateType, SOLDERA.Map.TerritoryMapUIState.NONE))
                        continue;

                    territorySubscriber.Register(territories[i]);
                }
            }
        }

        public MapSpriteTerritory GetTerritorySprite(long territoryId)
        {
            return territorySubscriber.GetSprite(territoryId) as MapSpriteTerritory;
        }

        public void RefreshTerritory(ITerritory territory, SOLDERA.Map.TerritoryMapUIState state)
        {
            // Is it already a sprite?
            MapSpriteTerritory sprite = GetTerritorySprite(territory.TerritoryId);
            // An existing sprite that no longer qualifies is unregistered, and one that still
            // qualifies is refreshed in place. With no sprite, one is registered with this state
            // only if needed; otherwise nothing happens.
            if (sprite != null)
            {
                // Check if we can still keep that sprite.
                if (MapSpriteTerritoryUtils.TerritoryNeedsNoSprite(territory.TerritoryStateType, state))
                {
                    // Hide and remove the sprite.
                    territorySubscriber.Unregister(territory);
                }
                else
                {
                    // Refresh it.
                    sprite.RefreshTerritorySprite(territory, state);
                }
            }
            else if (!MapSpriteTerritoryUtils.TerritoryNeedsNoSprite(territory.TerritoryStateType, state))
            {
                // Create the sprite and subscribe it.
                sprite = territorySubscriber.Register(territory, state) as MapSpriteTerritory;
            }

            // Motion lines are keyed by destination id. While the incoming vehicle travels, the
            // line is refreshed; otherwise it is removed under CoordTo.id. With no vehicle coming,
            // the line under this territory's id is removed.
            if (territory.VehicleComing != null)
            {
                if (territory.VehicleComing.Vehicle.IsTravelling)
                {
                    RefreshMotionLine(territory.VehicleComing, state);
                }
                else
                {
                    motionLineSubscriber.UnregisterMotionLine(territory.VehicleComing.CoordTo.id);
                }
            }
            else
            {
                motionLineSubscriber.UnregisterMotionLine(territory.TerritoryId);
            }
        }

        public void RefreshMotionLine(IVehicleComing vehicleComing, SOLDERA.Map.TerritoryMapUIState state)
        {
            if (vehicleComing == null)
                return;
            
            // Only the SELECTED state draws the line, starting at the source coordinate's
            // position; every other state removes it.
            if(state == SOLDERA.Map.TerritoryMapUIState.SELECTED)
            {
                motionLineSubscriber.RegisterMotionLine(vehicleComing.CoordFrom.position, vehicleComing);
            }
            else
            {
                motionLineSubscriber.UnregisterMotionLine(vehicleComing.CoordTo.id);
            }
        }

        public void RefreshVehicles(IEnumerator<IVehicleComing> vehicles)
        {
            if (useSprites == true)
            {
                // Consumes the enumerator without resetting it, so passing the same enumerator
                // again registers nothing.
                while (vehicles.MoveNext())
                {
                    vehicleSuscriber.Register(vehicles.Current);
                }
            }
        }

        public void SendVehicle(Vector3 source, IVehicleComing vehicle)
        {
            // Registers the vehicle sprite at source and a motion line from the same point; unlike
            // RefreshVehicles, this ignores useSprites.
            vehicleSuscriber.Register(vehicle, source, false);
            motionLineSubscriber.RegisterMotionLine(source, vehicle);
        }
        
        public void RemoveVehicle(long destinationId)
        {
            // Vehicle sprites are keyed by destination id, as are GetVehicle lookups.
            vehicleSuscriber.Unregister(destinationId);
        }

        public MapSpriteVehicle GetVehicle(long destinationId)
        {
            return vehicleSuscriber.GetVehicleSprite(destinationId);
        }

        public void ShowVehicles(bool mode)
        {
            vehicleSuscriber.ShowVehicles(mode);
        }

        private void OnNeedsToRefreshSprites()
        {
        }

        public void UnregisterAllMotionLines()
        {
            motionLineSubscriber.UnregisterAllMotionLines();
        }

        #region Initialization

        public override void initResources()
        {
            // Textures
            TextureAtlas = GameObject.Find("AtlasTerritory").GetComponent<UIAtlas>();
            if (TextureAtlas == null)
            {
                Debug.LogError("MapLayerSprites ERROR: The following prefab is required in the scene: AtlasTerritory");
            }

            // We need a material of our own to set custom parameters depending on the map state.
            meshRenderer.material = UnityEngine.Object.Instantiate(Resources.Load<Material>("MapFX/MapLayerSpritesMaterial")) as Material;      
            meshRenderer.material.name = "MapLayerSprite generated material";            
            meshRenderer.material.mainTexture = TextureAtlas.texture;
			
			// Queue
			meshRenderer.material.renderQueue = 3200;
        }

        protected override void initSpriteLayerManager()
        {
            LayerName = MapLayerSpritesName;

            // Registers the four tags this layer manages and then calls LockTags; the LOD
            // callbacks below toggle two of them.
            spriteLayerManager.AddManagedTag(SpriteLayerTag.Territories);
            spriteLayerManager.AddManagedTag(SpriteLayerTag.HQ);
            spriteLayerManager.AddManagedTag(SpriteLayerTag.Moving);
            spriteLayerManager.AddManagedTag(SpriteLayerTag.Modal);
            spriteLayerManager.LockTags();

            // These are plain assignments, so each one replaces any earlier callback, and only the
            // most recently initialised instance receives LOD visibility changes.
            MapLodManager.MapLodLevel.ShowTerritorySpritesCallback = delegate(bool mode)
            {
                SetLayerVisibility(SpriteLayerTag.Territories, mode);
            };

            MapLodManager.MapLodLevel.ShowMovingSpritesCallback = delegate(bool mode)
            {
                SetLayerVisibility(SpriteLayerTag.Moving, mode);
            };
        }

        protected override void initSubscribers()
        {
            territorySubscriber = new MapTerritorySpriteSubscriber();
            territorySubscriber.AtlasTerritory = TextureAtlas;
            territorySubscriber.AddEventListener(MapSpriteEvents.EVENT_SpriteWasAdded, AddSpriteData);
            territorySubscriber.AddEventListener(MapSpriteEvents.EVENT_SpriteWasRemoved, RemoveSpriteData);
            // Only the territory subscriber listens for sprite-layer visibility changes.
            spriteLayerManager.AddEventListener("SPRITE_LAYER_VISIBILITY_CHANGED", territorySubscriber.ManageVisibilityChange);

            vehicleSuscriber = new MapVehicleSpriteSubscriber();
            vehicleSuscriber.AddEventListener(MapSpriteEvents.EVENT_SpriteWasAdded, AddSpriteData);
            vehicleSuscriber.AddEventListener(MapSpriteEvents.EVENT_SpriteWasRemoved, RemoveSpriteData);

            markerSubscriber = new MapMarkerSpriteSubscriber();
            markerSubscriber.AddEventListener(MapSpriteEvents.EVENT_SpriteWasAdded, AddSpriteData);
            markerSubscriber.AddEventListener(MapSpriteEvents.EVENT_SpriteWasRemoved, RemoveSpriteData);

            // It receives the map and the vehicle subscriber, and no add or remove listeners are
            // attached to it here.
            motionLineSubscriber = new MapMotionLineSubscriber(this.ZZMap, this.vehicleSuscriber);

            debugSubscriber = new MapSpriteDebugSubscriber();
            debugSubscriber.AddEventListener(MapSpriteEvents.EVENT_SpriteWasAdded, AddSpriteData);
            debugSubscriber.AddEventListener(MapSpriteEvents.EVENT_SpriteWasRemoved, RemoveSpriteData);
        }

        #endregion

        #region Update

        protected override void updateSubscribers()
        {
            // Only the motion lines get per-update work from this layer.
            motionLineSubscriber.UpdateLines();
        } 
        
        #endregion

        #region Destroy

        protected override void destroySubscribers()
        {
            vehicleSuscriber.UnregisterAll();
            territorySubscriber.UnregisterAll();
        }

        #endregion
    }
}
