/*
 * Identifies a fighter by kind, troop type and level, with building and troop flags.
 */
using Troops;

namespace Fight
{
	public interface IFighterId
	{
		FighterType FighterType { get; }

		TroopType TroopType { get; }

		bool IsBuilding { get; }

		bool IsTroop { get; }

		int LevelIndex { get; }

		string LevelName { get; }
	}
}
