/*
 * Collects sprites added by hand in a list and announces each add or removal to listeners as
 * sprite-added or sprite-removed events. Null sprites are ignored, and Unregister sends the
 * removal event even if the sprite was not in the list.
 */
using System.Collections.Generic;

using UnityEngine;

using Com.NordeVo.Core.Event;

namespace SOLDERA.Map.Sprite
{
    internal class MapSpriteDebugSubscriber : EventDispatcher
    {
        private List<MapSprite> devSprites = new List<MapSprite>();

        public void Register(MapSprite sprite)
        {
            if (sprite == null)
            {
                return;
            }
            devSprites.Add(sprite);
            this.DispatchEvent(MapSpriteEvents.EVENT_SpriteWasAdded, sprite);
        }
        public void Unregister(MapSprite sprite)
        {
            if (sprite == null)
            {
                return;
            }
            devSprites.Remove(sprite);
            this.DispatchEvent(MapSpriteEvents.EVENT_SpriteWasRemoved, sprite);
        }
    }
}
