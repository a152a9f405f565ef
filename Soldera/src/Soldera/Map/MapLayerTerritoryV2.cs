/*
 * Fades three global shader values for hexagons, territory islands and fog of war when
 * level-of-detail callbacks switch them on or off. init registers the callbacks, and each callback
 * only sets a new target on its interpolator. update then sends interpolated values to the shaders
 * while each one is animating. It also sends the layer offset as _HexaOffset on every frame.
 */
using UnityEngine;

namespace SOLDERA.Map{
	public class MapLayerTerritoryV2 : MapLayer
	{
		/// <summary>
		/// A const can be read in a field initializer, so this starts at 0.25 even though it is
		/// declared below.
		/// </summary>
		SOLDERA.Map.Sprite.FloatInterpolator hexagonAlpha = new SOLDERA.Map.Sprite.FloatInterpolator(hexagonAlphaValue);

		SOLDERA.Map.Sprite.FloatInterpolator islandsAlpha = new SOLDERA.Map.Sprite.FloatInterpolator(1);
		SOLDERA.Map.Sprite.FloatInterpolator fogOfWarAlpha = new SOLDERA.Map.Sprite.FloatInterpolator(1);

		const float hexagonAlphaValue = 0.25f;
		public GameObject geometryHolder;
		private MeshRenderer meshRenderer;

		public override void init()
		{
			MapLodManager.MapLodLevel.ShowHexagonsCallback = delegate(bool mode){
				hexagonAlpha.setTarget(
					mode ? hexagonAlphaValue : 0, 
					hexagonAlphaValue, 
					SOLDERA.Map.Sprite.AnimatedInterpolationMode.Linear);
		
				// Hiding the hexagons also clears the current territory selection.
				if(!mode)
					MapController.Instance.UnselectSelectedTerritory();
			};
		
			MapLodManager.MapLodLevel.ShowIslandsCallback = delegate(bool mode){
				islandsAlpha.setTarget(
					mode ? 1 : 0,
					hexagonAlphaValue, 
					SOLDERA.Map.Sprite.AnimatedInterpolationMode.Linear);
			};
			
			MapLodManager.MapLodLevel.ShowFogOfWarCallback = delegate(bool mode){
				fogOfWarAlpha.setTarget(
					mode ? 1 : 0,
					hexagonAlphaValue, 
					SOLDERA.Map.Sprite.AnimatedInterpolationMode.Linear);
			};
		
			// Sets the global value at once, so shaders have a hexagon alpha before any fade runs.
			Shader.SetGlobalFloat("_HexaAlpha", hexagonAlphaValue);
		}
		
		public override void destroy(){}
		
		public override void update(){
			// Values are sent only while animating, so a finished fade keeps the last value it
			// pushed.
			if(hexagonAlpha.isAnimated)
				Shader.SetGlobalFloat("_HexaAlpha", hexagonAlpha.value);
			
			if(islandsAlpha.isAnimated)
				Shader.SetGlobalFloat("_TerritoryIslandsAlpha", islandsAlpha.value);
			
			
			if(fogOfWarAlpha.isAnimated)
				Shader.SetGlobalFloat("_FogOfWarAlpha", fogOfWarAlpha.value);
			
				// Has no if of its own, so it runs on every frame.
				Shader.SetGlobalVector("_HexaOffset", GetOffset());
		}
	}
}
