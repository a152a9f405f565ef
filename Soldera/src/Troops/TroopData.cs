/*
 * Troop description built only through FromDto from a server DTO: its type plus one level-data
 * entry per DTO level, in DTO order.
 */
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Localization;
using Fight;

namespace Troops
{
	public class TroopData : ITroopData
	{
		private TroopType _type;

		private List<ITroopLevelData> _levels;

		public List<ITroopLevelData> Levels
		{
			get
			{
				return _levels;
			}
		}

		public TroopType Type
		{
			get
			{
				return _type;
			}
		}

		private TroopData()
		{
		}

		public static TroopData FromDto(Com.NordeVo.Calls.Dto.Troop dto, ILocalizer localizer)
		{
			if (dto == null)
			{
				return null;
			}
			TroopData troopData = new TroopData();
			troopData._type = TroopTypeUtility.FromDto(dto.type);
			troopData._levels = new List<ITroopLevelData>();
			// A null level list gives zero levels, so the troop ends up with an empty Levels list.
			int levelsCount = ((dto.levels != null) ? dto.levels.Count : 0);
			int levelIndex = 0;
			levelIndex = 0;
			IFighterFavorites favourites = FighterFavorites.FromDto(dto);
			for (; levelIndex < levelsCount; levelIndex++)
			{
				// The fourth argument is true for every level but the last; with 3 levels it is
				// true, true, false. All levels share one favourites object built from the whole
				// DTO.
				troopData._levels.Add(TroopLevelData.FromDto(dto.levels[levelIndex], troopData._type, levelIndex, levelIndex < levelsCount - 1, favourites, localizer));
			}
			return troopData;
		}
	}
}
