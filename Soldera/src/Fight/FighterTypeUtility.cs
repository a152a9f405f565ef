/*
 * Converts fighter types between the game enum and the packet enum, in both directions.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;

namespace Fight
{
	public static class FighterTypeUtility
	{
		public static Com.NordeVo.Calls.Dto.FighterType ToDto (FighterType type)
		{
			switch (type) {
			case FighterType.BUILDING:
				return Com.NordeVo.Calls.Dto.FighterType.BUILDING;
			// Every value other than BUILDING, NONE included, is sent as TROOP.
			default:
				return Com.NordeVo.Calls.Dto.FighterType.TROOP;
			}
		}

		public static FighterType FromDto (Com.NordeVo.Calls.Dto.FighterType dto)
		{
			switch (dto) {
			case Com.NordeVo.Calls.Dto.FighterType.BUILDING:
				return FighterType.BUILDING;
			case Com.NordeVo.Calls.Dto.FighterType.TROOP:
				return FighterType.TROOP;
			// Unknown packet values map to NONE, which FighterId.FromDto rejects by returning
			// null.
			default:
				return FighterType.NONE;
			}
		}
	}
}
