/*
 * Owns at most one location-marker sprite and announces its creation and removal to listeners as
 * sprite events. RefreshLocationMarker creates the marker on demand before moving it to the given
 * tile, so callers need not register first. Unregistering sends the removal event while the marker
 * is still set, then clears it.
 */
using Com.NordeVo.Core.Event;
using SOLDERA.Map.Sprite;
using SOLDERA.Map.Utils;
using UnityEngine;

namespace SOLDERA.Map.Sprite
{
    public class MapMarkerSpriteSubscriber : EventDispatcher
    {
        public MapSpriteLocationMarker LocationMarker { get; private set; }

        public void RegisterLocationMarker()
        {
            if (LocationMarker == null)
            {
                LocationMarker = new MapSpriteLocationMarker();
                this.DispatchEvent(MapSpriteEvents.EVENT_SpriteWasAdded, LocationMarker);
            }
        }

        public void UnregisterLocationMarker()
        {
            if (LocationMarker == null)
            {
                return;
            }
            this.DispatchEvent(MapSpriteEvents.EVENT_SpriteWasRemoved, LocationMarker);
            LocationMarker = null;
        }

        public void RefreshLocationMarker(TileCoordQr coord)
        {
            if (LocationMarker == null)
            {
                RegisterLocationMarker();
            }

            if (LocationMarker != null)
            {
                LocationMarker.UpdateWithLocation(coord);
            }
        }
    }
}
