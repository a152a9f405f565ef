/*
 * Defines the string keys used to name the map layers.
 */
using UnityEngine;

using SOLDERA.Map.Sprite;

 
namespace SOLDERA.Map
{
    public class MapLayerUtility
    {
		public static readonly string LAYER_TILES       = "LAYER_TILES";
		public static readonly string LAYER_TERRITORIES = "LAYER_TERRITORIES";
		public static readonly string LAYER_SPRITES     = "LAYER_SPRITES";
		public static readonly string LAYER_SPRITES_BW  = "LAYER_SPRITES_BW";
    }
}
