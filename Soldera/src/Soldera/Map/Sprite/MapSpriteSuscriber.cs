/*
 * Base contract for map sprite subscribers: register, unregister, lookup and bulk removal of
 * sprites made from map data, plus a shared bounds test for culling.
 */
using System.Collections.Generic;

using Com.NordeVo.Core.Event;
using UnityEngine;

namespace SOLDERA.Map.Sprite
{
    public abstract class MapSpriteSuscriber : EventDispatcher
    {
        public abstract IMapSprite Register(IMapData data);
        public abstract IMapSprite Unregister(IMapData data);
        public abstract void UnregisterAll();
        public abstract IMapSprite GetSprite(IMapData data);
        public abstract void ClearSprites();
        public abstract void RemoveSprites(List<IMapSprite> sprites);

        public abstract void FindSpritesToRemove(ref List<IMapSprite> toRemove, Rect bounds, Vector3 mapOffset = default(Vector3));

        /// <summary>
        /// Shifts a copy of the sprite rectangle by the offset, with world x going to rect x and
        /// world z to rect y. Returns true when the shifted rectangle does not overlap bounds.
        /// </summary>
        protected bool SpriteIsOutOfBounds(MapSpriteGeneric sprite, Rect bounds, Vector3 mapOffset = default(Vector3))
        {
            Rect spriteBounds = sprite.bounds;

            spriteBounds.x += mapOffset.x;
            spriteBounds.y += mapOffset.z;

            return !spriteBounds.Overlaps(bounds);
        }
    }
}
