/*
 * Kind of combatant, a building or a troop, with NONE when unset.
 */
namespace Fight
{
	public enum FighterType
	{
		NONE,
		BUILDING,
		TROOP
	}
}
