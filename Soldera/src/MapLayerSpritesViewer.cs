/*
 * Exposes, through the sprites property, the sprite layer of the current Map that the
 * viewableLayer field selects, looking it up again on every read instead of caching it.
 */
using SOLDERA.Map;
using UnityEngine;

public class MapLayerSpritesViewer : MonoBehaviour
{
    public enum ViewableLayer
    {
        Sprites,
        FactionPlayers
    }

    public ViewableLayer viewableLayer;

	public MapLayerSpriteBase sprites
	{
		get { return getMapLayerSprites(); }
	}

	private MapLayerSpriteBase getMapLayerSprites()
	{
		// Returns null while no Map instance exists, so readers of sprites must expect null.
		if (Map.Instance == null)
			return null;
		
		switch (viewableLayer)
		{
			case ViewableLayer.Sprites:
				return Map.Instance.getLayer<MapLayerSprites>();
			case ViewableLayer.FactionPlayers:
				return Map.Instance.getLayer<MapLayerFactionPlayers>();
			default:
				return null;
		}
	}
}
