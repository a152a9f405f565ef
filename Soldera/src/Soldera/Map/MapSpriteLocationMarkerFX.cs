/*
 * Builds a location-marker effect sprite with a glow child on the highlight slot. The constructor
 * starts the main sprite transparent white and the glow opaque white. morph then fades the main
 * sprite in and the glow out, passing 4 as the second argument to setFxColor.
 */
using UnityEngine;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Utility;
using Soldera.Map.Blazon;
using SOLDERA.Map.Sprite;
using SOLDERA.Map.Utils;
using SOLDERA.UI;

namespace SOLDERA.Map
{
	public class MapSpriteLocationMarkerFX : MapSprite
	{
		static Vector3 offset = new Vector3(0.0f, 0.0f,  0.075f);
		const float size = 0.25f;

		MapSprite iconGlow;
		MapSprite van;
		MapSprite vanGlow;

		public MapSpriteLocationMarkerFX () :  base("Location Marker FX", "icon_player_on", Vector3.zero + offset, size, (size * 2))
		{
			layer = SpriteLayerTag.HQ;
			setFxColor(new Color(1f, 1f, 1f, 0f));

			iconGlow = new MapSprite(name + " glow", "map_zone_bg_default", Vector3.zero, size, (size * 2));
			iconGlow.SetIndexOffset(4);
			addChild(MapSpriteTerritoryUtils.HIGHLIGHT_SPRITE, iconGlow);
			iconGlow.setFxColor(Color.white);

			morph();
		}

		/// <summary>
		/// Crossfade; calling it again keeps both sprites at the same target colours.
		/// </summary>
		public void morph()
		{
			setFxColor(Color.white, 4);
			iconGlow.setFxColor(new Color(1f, 1f, 1f, 0f), 4);
		}
	}
} // SOLDERA.Map
