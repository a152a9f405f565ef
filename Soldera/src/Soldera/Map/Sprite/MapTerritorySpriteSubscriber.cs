/*
 * Tracks one territory sprite per territory id and reports each add and removal to listeners as
 * sprite events. There are two Register paths: one from generic map data, and one that also takes
 * a UI state and the territory atlas. Both return the existing sprite when the id is already
 * present, so a repeat call neither rebuilds the sprite nor applies the new state. Sprites can be
 * culled by bounds through FindSpritesToRemove and RemoveSprites, and when the territories layer
 * becomes visible every sprite is asked to refresh.
 */
using Com.NordeVo.Core.Event;
using System.Collections.Generic;
using UnityEngine;

using SOLDERA.Map.Utils;

namespace SOLDERA.Map.Sprite
{
    public class MapTerritorySpriteSubscriber : MapSpriteSuscriber
    {
		// This atlas has been loaded when entering prePlay of Game
		public UIAtlas AtlasTerritory;

        private Dictionary<long, MapSpriteTerritory> territorySprites = new Dictionary<long,MapSpriteTerritory>();

        /// <summary>
        /// Any event other than the territories layer turning visible is ignored. The cast throws
        /// if eventData is another event type, so the null test only catches null input.
        /// </summary>
        public void ManageVisibilityChange(IEventData eventData)
        {
            MapLayerSpriteBase.LayerVisibilityChangedEvent changeEvent = (MapLayerSpriteBase.LayerVisibilityChangedEvent)eventData;
            if (changeEvent == null || (SpriteLayerTag)changeEvent.LayerTag != SpriteLayerTag.Territories || changeEvent.Visible == false)
            {
                return;
            }
            territorySprites.forEach(delegate (KeyValuePair<long, MapSpriteTerritory> pair)
            {
				pair.Value.RefreshTerritorySprite();
            });
        }

        /// <summary>
        /// Uses an as-cast, so data of another type returns null rather than throwing.
        /// </summary>
        public override IMapSprite Register(IMapData data)
        {
            ITerritory territory = data as ITerritory;
            if (territory != null)
            {
                if (territorySprites.ContainsKey(territory.TerritoryId))
                {
                    return territorySprites[territory.TerritoryId];
                }
                // This path builds the sprite from the territory alone, without a UI state or
                // AtlasTerritory.
                MapSpriteTerritory territorySprite = new MapSpriteTerritory(territory);
				territorySprites.Add(territory.TerritoryId, territorySprite);
				this.DispatchEvent(MapSpriteEvents.EVENT_SpriteWasAdded, territorySprite);

                return territorySprite;
            }
			return null;
        }

        public IMapSprite Register(ITerritory territory, TerritoryMapUIState state)
        {
            if (territory != null)
            {
                if (territorySprites.ContainsKey(territory.TerritoryId))
                {
                    return territorySprites[territory.TerritoryId];
                }
                // Uses whatever AtlasTerritory holds at the time of the call.
                MapSpriteTerritory territorySprite = new MapSpriteTerritory(territory, state, AtlasTerritory);
                territorySprites.Add(territory.TerritoryId, territorySprite);
                this.DispatchEvent(MapSpriteEvents.EVENT_SpriteWasAdded, territorySprite);

                return territorySprite;
            }
            return null;
        }

		/// <summary>
		/// Shared by both Unregister overloads. The removal event fires after the entry leaves the
		/// dictionary, and an unknown id returns null with no event.
		/// </summary>
		public IMapSprite Unregister(long id)
		{
			MapSpriteTerritory territorySprite = (territorySprites.ContainsKey(id)) ? territorySprites[id] : null;
			if (territorySprite == null)
			{
				return null;
			}
			territorySprites.Remove(id);
            this.DispatchEvent(MapSpriteEvents.EVENT_SpriteWasRemoved, territorySprite);
            return territorySprite;
		}

        public override IMapSprite Unregister(IMapData data)
        {
            ITerritory territory = data as ITerritory;
            if (territory != null)
            {
                long id = territory.TerritoryId;
                return Unregister(id);
            }
            return null;
        }

        public override void UnregisterAll()
		{
            territorySprites.forEach(delegate (KeyValuePair<long, MapSpriteTerritory> pair)
            {
                MapSpriteTerritory sprite = (territorySprites.ContainsKey(pair.Key)) ? territorySprites[pair.Key] : null;
                if (sprite != null)
                {
                    this.DispatchEvent(MapSpriteEvents.EVENT_SpriteWasRemoved, sprite);
                }
            });

			territorySprites.Clear ();
		}

        public override IMapSprite GetSprite(IMapData data)
        {
            ITerritory territory = data as ITerritory;
            if (territory != null)
            {
                return GetSprite(territory.TerritoryId);
            }
            return null;
        }

        public IMapSprite GetSprite(long territoryId)
		{
			MapSpriteTerritory territorySprite = (territorySprites.ContainsKey(territoryId)) ? territorySprites[territoryId] : null;
			return territorySprite;
		}

        /// <summary>
        /// Drops all entries without removal events, unlike UnregisterAll.
        /// </summary>
        public override void ClearSprites()
        {
            territorySprites.Clear();
        }

        public override void RemoveSprites(List<IMapSprite> spritesToRemove)
        {
            foreach (IMapSprite sprite in spritesToRemove)
            {
                MapSpriteTerritory toRemove = sprite as MapSpriteTerritory;
                if (toRemove != null)
                {
					// Removes by the sprite's own territoryId, so that value must match the
					// TerritoryId key Register used.
					territorySprites.Remove(toRemove.territoryId);
                    this.DispatchEvent(MapSpriteEvents.EVENT_SpriteWasRemoved, sprite);
                }
            }
        }

        public override void FindSpritesToRemove(ref List<IMapSprite> toRemove, Rect bounds, Vector3 mapOffset = default(Vector3))
        {
            // toRemove is cleared first, so it holds only this subscriber's out-of-bounds sprites.
            // They stay registered until RemoveSprites is called with the list.
            toRemove.Clear();
            foreach (KeyValuePair<long, MapSpriteTerritory> kvp in territorySprites)
            {
                if (SpriteIsOutOfBounds(kvp.Value, bounds, mapOffset))
                {
                    toRemove.Add(kvp.Value);
                }
            }
        }
    }
}
