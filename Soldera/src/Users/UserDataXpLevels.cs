/*
 * Read-only snapshot of a player's XP level index, XP count and XP total. It is filled only
 * through FromDto, which returns null for a null DTO.
 */
using Com.NordeVo.Calls.Dto;
using UnityEngine;

namespace Users
{
	public class UserDataXpLevels
	{
		private int levelIndex;
		private int xpCount;
		private int xpTotal;
		
		public UserDataXpLevels()
		{
			
		}
		
		public static UserDataXpLevels FromDto(UserXpData dto)
		{
			if (null == dto)
			{
				return null;
			}
			
			return new UserDataXpLevels()
			{
				levelIndex = dto.index,
				xpCount = dto.xp_count,
				xpTotal = dto.xp_total
			};
		}

		public int LevelIndex
		{
			get { return levelIndex; }
		}

		public int XpCount
		{
			get { return xpCount; }
		}

		public int XpTotal
		{
			get { return xpTotal; }
		}
	}
}
