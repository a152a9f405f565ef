/*
 * Provides two player-sprite subscribers that differ only in which sprite type their factory
 * method builds. The shared generic base keeps sprites in a dictionary keyed by player user id and
 * turns registration and removal into sprite-added and sprite-removed events. Register creates a
 * sprite for an unknown player; for a known player it pushes the new data into the existing sprite
 * and returns null, so a non-null result means a sprite was just added. FindSpritesToRemove
 * neither clears nor fills the list, so bounds culling selects nothing here.
 */
using System.Collections.Generic;
using SOLDERA.Player;

using SOLDERA.Map.Utils;
using Com.NordeVo.Core.Event;
using UnityEngine;

namespace SOLDERA.Map.Sprite
{
    internal class MapSpriteFactionPlayerSubscriber : MapSpriteFactionPlayerSubscriberBase<MapSpriteFactionPlayer>
    {
        protected override MapSpriteFactionPlayer createSprite(IZZPlayer player)
        {
            return new MapSpriteFactionPlayer(player);
        }
    }

    internal class MapSpriteNearbyPlayerSubscriber : MapSpriteFactionPlayerSubscriberBase<MapSpriteNearbyPlayer>
    {
        protected override MapSpriteNearbyPlayer createSprite(IZZPlayer player)
        {
            return new MapSpriteNearbyPlayer(player);
        }
    }

    /// <summary>
    /// T must derive from MapSpriteFactionBase; subclasses supply only createSprite.
    /// </summary>
    internal abstract class MapSpriteFactionPlayerSubscriberBase<T> : MapSpriteSuscriber
                                                                                where T : MapSpriteFactionBase
    {
        /// <summary>
        /// Keys are player user ids, while Register stores each new sprite under its PlayerId. The
        /// two must be the same string for lookups, Unregister and RemoveSprites to find the
        /// sprite.
        /// </summary>
        private Dictionary<string, T> sprites = new Dictionary<string, T>();

        protected abstract T createSprite(IZZPlayer player);

        protected MapSpriteFactionPlayerSubscriberBase() { }

        /// <summary>
        /// Empties the dictionary without sending removal events, unlike UnregisterAll.
        /// </summary>
        public override void ClearSprites()
        {
            sprites.Clear();
        }

        public override void FindSpritesToRemove(ref List<IMapSprite> toRemove, Rect bounds, Vector3 mapOffset = default(Vector3))
        {

        }

        public override IMapSprite GetSprite(IMapData data)
        {
            // The cast throws for data that is not an IZZPlayer, so only null data reaches the
            // null branch.
            IZZPlayer player = (IZZPlayer)data;

            if (player != null)
            {
                T sprite = (sprites.ContainsKey(player.UserIdZZPlayer)) ? sprites[player.UserIdZZPlayer] : null;
                return sprite;
            }

            return null;
        }

        public Dictionary<string, T> Sprites
        {
            get
            {
                return this.sprites;
            }
        }

        public override IMapSprite Register(IMapData data)
        {
            IZZPlayer player = (IZZPlayer)data;
            if (player == null)
            {
                return null;
            }

            if (!sprites.ContainsKey(player.UserIdZZPlayer))
            {
                T playerSprite = createSprite(player);

                // add player sprite
                sprites.Add(playerSprite.PlayerId, playerSprite);
                this.DispatchEvent(MapSpriteEvents.EVENT_SpriteWasAdded, playerSprite);

                return playerSprite;
            }

            // Updating existing sprite
            sprites[player.UserIdZZPlayer].UpdateData(player, true);

            return null;
        }

        public override void RemoveSprites(List<IMapSprite> spritesToRemove)
        {
            spritesToRemove.forEach(delegate (IMapSprite spriteToRemove)
            {
                T toRemove = (T)spriteToRemove;
                if (toRemove != null)
                {
                    sprites.Remove(toRemove.PlayerId);
                    this.DispatchEvent(MapSpriteEvents.EVENT_SpriteWasRemoved, toRemove);
                }
            });
        }

        public override IMapSprite Unregister(IMapData data)
        {
            IZZPlayer player = (IZZPlayer)data;
            if (player == null)
            {
                return null;
            }
            return Unregister(player.UserIdZZPlayer);
        }

        public bool HasSpriteForKey(string i_key)
        {
            return sprites.ContainsKey(i_key);
        }

        /// <summary>
        /// Returns the removed sprite, or null with no event when the key is unknown. The event
        /// fires after the entry is gone from the dictionary.
        /// </summary>
        public IMapSprite Unregister(string i_key)
        {
            if (!sprites.ContainsKey(i_key))
            {
                return null;
            }

            T sprite = sprites[i_key];
            sprites.Remove(i_key);
            this.DispatchEvent(MapSpriteEvents.EVENT_SpriteWasRemoved, sprite);
            return sprite;
        }

        public override void UnregisterAll()
        {
            // Every sprite gets a removal event before the dictionary is emptied in one step.
            sprites.forEach(delegate (KeyValuePair<string, T> pair)
            {
                T sprite = (sprites.ContainsKey(pair.Key)) ? sprites[pair.Key] : null;
                if (sprite != null)
                {
                    this.DispatchEvent(MapSpriteEvents.EVENT_SpriteWasRemoved, sprite);
                }
            });

            sprites.Clear();
        }
    }
}
