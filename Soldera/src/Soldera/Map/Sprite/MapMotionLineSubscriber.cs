/*
 * Creates and tracks one MotionLine game object per incoming vehicle, keyed by the vehicle's
 * destination coordinate id. Each line is attached to that vehicle's sprite, taken from the
 * vehicle subscriber. The constructor hands ShowLines to the level-of-detail manager as its
 * motion-line visibility callback, so level-of-detail changes toggle all lines at once.
 * UpdateLines passes the map's current offset to each line only while lines are shown.
 */
using System.Collections.Generic;
using UnityEngine;

using SOLDERA.Map.Utils;

namespace SOLDERA.Map.Sprite
{
    public class MapMotionLineSubscriber
    {
        private Map map;

        private MapVehicleSpriteSubscriber spritesVehicles;
        private Dictionary<long, MotionLine> lines;

        private bool enabled = true;

        public MapMotionLineSubscriber(Map i_map, MapVehicleSpriteSubscriber i_spritesVehicles)
        {
            lines = new Dictionary<long, MotionLine>();
            map = i_map;
            spritesVehicles = i_spritesVehicles;

            MapLodManager.MapLodLevel.ShowMotionLinesCallback = ShowLines;
        }

        public void RegisterMotionLine(Vector3 source, IVehicleComing vehicle)
        {
            if (vehicle == null)
            {
                return;
            }

            // Only one line is kept per destination id, so a second vehicle heading to the same id
            // gets no line.
            if (lines.ContainsKey(vehicle.CoordTo.id))
            {
                return;
            }

            // The vehicle sprite must already be registered under the same id in
            // MapVehicleSpriteSubscriber; otherwise no line is made.
            MapSpriteVehicle destination = spritesVehicles.GetVehicleSprite(vehicle.CoordTo.id);

            if (destination == null)
            {
                return;
            }

            // create the game object that will hold the motionline
            GameObject motionLineObject = new GameObject(vehicle.CoordTo.id + " - motion line");

            // The start is the source plus the map's world offset and its offset from the initial
            // location.
            motionLineObject.transform.position = source + map.worldOffset + map.offsetFromInitialLocation;

            // add the motionline script and attach to target
            MotionLine motionLine = motionLineObject.AddComponent<MotionLine>();
            motionLine.init(destination, vehicle, map.worldOffset, 0.05f);
            // Lines created after ShowLines(false) start hidden.
            motionLineObject.SetActive(enabled);

            lines.Add(vehicle.CoordTo.id, motionLine);
        }

        public void UnregisterMotionLine(long destinationId)
        {
            MotionLine motionLine = null;
            if (!lines.TryGetValue(destinationId, out motionLine))
            {
                return;
            }

            if (motionLine != null && motionLine.gameObject != null)
            {
                MonoBehaviour.Destroy(motionLine.gameObject);
            }
            lines.Remove(destinationId);
        }

        public void UnregisterAllMotionLines()
        {
            lines.forEach(delegate (KeyValuePair<long, MotionLine> pair)
            {
                if (pair.Value != null && pair.Value.gameObject != null)
                {
                    MonoBehaviour.Destroy(pair.Value.gameObject);
                }
            });

            lines.Clear();
        }

        public void UpdateLines()
        {
            if (enabled)
            {
                foreach (KeyValuePair<long, MotionLine> pair in lines)
                {
                    pair.Value.update(map.offsetFromInitialLocation);
                }
            }
        }

        public void ShowLines(bool mode)
        {
            // Repeated calls with the same mode do nothing, so SetActive runs only on a real
            // change.
            if (this.enabled == mode)
            {
                return;
            }

            this.enabled = mode;

            lines.forEach(delegate (KeyValuePair<long, MotionLine> pair)
            {
                pair.Value.gameObject.SetActive(mode);
            });
        }
    }
}
