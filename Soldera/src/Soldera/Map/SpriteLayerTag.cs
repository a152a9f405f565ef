/*
 * Sprite layer tags, numbered from 0 in declaration order.
 */
namespace SOLDERA.Map
{
	public enum SpriteLayerTag
	{
		Territories,
		Moving,
		HQ,
		Modal,
		FactionPlayers,
		NearbyPlayers
	}
}
