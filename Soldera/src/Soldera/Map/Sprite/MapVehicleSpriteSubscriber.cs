/*
 * Keeps one vehicle sprite per destination coordinate id and announces each add or removal as a
 * sprite event. Generic map data registers through the coordinate path, which starts at CoordFrom
 * and takes its timing from the countdown. The overload with an explicit source lets callers place
 * the start point themselves. Unregister and UnregisterAll strip the sprite's listeners before
 * announcing its removal, while RemoveSprites only drops and announces. ShowVehicles toggles
 * visibility through scale without removing anything.
 */
using System.Collections.Generic;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using UnityEngine;

using SOLDERA.Player;
using SOLDERA.Timer;
using SOLDERA.Map.Utils;
using HQ;
using Troops;

namespace SOLDERA.Map.Sprite
{
    public class MapVehicleSpriteSubscriber : MapSpriteSuscriber
    {
        private Dictionary<long, MapSpriteVehicle> vehicleSprites;

        public MapVehicleSpriteSubscriber()
        {
            vehicleSprites = new Dictionary<long, MapSpriteVehicle>();
        }

        Plugin plg
        {
            get
            {
                return Plugin.Instance;
            }
        }

        IMapLogicProvider mapLogic
        {
            get
            {
                return plg.GetGameActor<IMapLogicProvider>();
            }
        }

        public override IMapSprite Register(IMapData data)
        {
            // A vehicle should only be registered when called from an attacking troop or descrying
            IVehicleComing vehicleComing = data as IVehicleComing;

            // Enemy vehicle
            if (vehicleComing != null)
            {
                // Passes a zero source with travelFromCoordFrom true, so the source is ignored and
                // the start comes from CoordFrom.
                return Register(vehicleComing, Vector3.zero, true);
            }

            return null;
        }

        public IMapSprite Register(IVehicleComing vehicle, Vector3 source, bool travelFromCoordFrom = false)
        {
            // While a sprite exists for this destination id, another vehicle headed to the same id
            // gets the existing sprite back and no event fires.
            long destinationId = vehicle.CoordTo.id;
            if (vehicleSprites.ContainsKey(destinationId))
            {
                return vehicleSprites[destinationId];
            }

            MapSpriteVehicle mapSpriteVehicle = new MapSpriteVehicle(vehicle, source, travelFromCoordFrom);

            vehicleSprites.Add(destinationId, mapSpriteVehicle);

            this.DispatchEvent(MapSpriteEvents.EVENT_SpriteWasAdded, mapSpriteVehicle);
            return mapSpriteVehicle;
        }

        public override IMapSprite Unregister(IMapData data)
        {
            IVehicleComing vehicle = data as IVehicleComing;
            
            if (vehicle != null)
            {
                long behaviorTargetId = vehicle.CoordTo.id;
                return Unregister(behaviorTargetId);
            }
            return null;
        }

        public override void UnregisterAll()
        {
            vehicleSprites.forEach(delegate (KeyValuePair<long, MapSpriteVehicle> pair)
            {
                MapSpriteVehicle vehicleSprite = (vehicleSprites.ContainsKey(pair.Key)) ? vehicleSprites[pair.Key] : null;
                if (vehicleSprite != null)
                {
                    // Listeners on the sprite are dropped before the removal event is sent.
                    vehicleSprite.RemoveAllListeners();
                    this.DispatchEvent(MapSpriteEvents.EVENT_SpriteWasRemoved, vehicleSprite);
                }
            });
            // The dictionary is emptied once, after every sprite has been announced.
            ClearSprites();
        }

        public IMapSprite Unregister(long destinationId)
        {
            MapSpriteVehicle vehicle = (vehicleSprites.ContainsKey(destinationId)) ? vehicleSprites[destinationId] : null;
            if (vehicle == null)
            {
                return null;
            }

            vehicle.RemoveAllListeners();
            vehicleSprites.Remove(destinationId);
            this.DispatchEvent(MapSpriteEvents.EVENT_SpriteWasRemoved, vehicle);
            return vehicle;
        }

        public override IMapSprite GetSprite(IMapData data)
        {
            IVehicleComing vehicle = data as IVehicleComing;
            if (vehicle != null)
            {
                return GetVehicleSprite(vehicle.CoordTo.id);
            }
            return null;
        }

        public MapSpriteVehicle GetVehicleSprite(long destinationId)
        {
            if (!vehicleSprites.ContainsKey(destinationId))
            {
                return null;
            }
            return vehicleSprites[destinationId];
        }

        /// <summary>
        /// Only flips the Visible flag; the scale change takes effect on each sprite's next
        /// postProcessAnimation.
        /// </summary>
        public void ShowVehicles(bool mode)
        {
            vehicleSprites.forEach(delegate (KeyValuePair<long, MapSpriteVehicle> pair)
            {
                pair.Value.Visible = mode;
            });
        }

        public override void ClearSprites()
        {
            vehicleSprites.Clear();
        }

        public override void RemoveSprites(List<IMapSprite> spritesToRemove)
        {
            foreach (IMapSprite sprite in spritesToRemove)
            {
                MapSpriteVehicle toRemove = sprite as MapSpriteVehicle;
                if (toRemove != null)
                {
                    // Removes by DestinationId, which SetModelInfo copies from CoordTo.id, the
                    // same key Register uses.
                    vehicleSprites.Remove(toRemove.DestinationId);
                    this.DispatchEvent(MapSpriteEvents.EVENT_SpriteWasRemoved, sprite);
                }
            }
        }

        public override void FindSpritesToRemove(ref List<IMapSprite> toRemove, Rect bounds, Vector3 mapOffset = default(Vector3))
        {
            // Cleared first, so the list holds only this subscriber's out-of-bounds vehicles.
            toRemove.Clear();
            foreach (KeyValuePair<long, MapSpriteVehicle> kvp in vehicleSprites)
            {
                if (SpriteIsOutOfBounds(kvp.Value, bounds, mapOffset))
                {
                    toRemove.Add(kvp.Value);
                }
            }
        }

		/// <summary>
		/// Handles an enemy's timer-ended event. It detaches itself first so that it runs once per
		/// enemy, then unregisters the sprite keyed by the enemy territory's id. Dispatchers that
		/// are not IEnemy are ignored.
		/// </summary>
		private void unregisterVehicleOnTimerEnd(IEventDispatcher dispatcher)
			{		
			if ( ! (dispatcher is IEnemy) )
            {
				return;
			}

			IEnemy enemy = dispatcher as IEnemy;
			enemy.RemoveEventListener("EVT_ENEMY_TIMER_ENDED", unregisterVehicleOnTimerEnd);

			ITerritory enemyLocation = enemy.EnemyTerritory;

			if (enemyLocation != null)
			{
				Unregister(enemyLocation.TerritoryId);
			}
        }
    }
}
