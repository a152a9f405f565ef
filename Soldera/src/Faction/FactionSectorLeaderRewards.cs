/*
 * FactionSectorLeaderRewards holds four reward coefficients copied from a DTO, exposed both raw
 * and as whole percentages for display.
 */
using System;
using Com.NordeVo.Calls.Dto;

namespace Faction
{

	public class	FactionSectorLeaderRewards : IFactionSectorLeaderReward
	{
		public		FactionSectorLeaderRewards() {
		}

		/// <summary>
		/// A null DTO gives null; otherwise a new, unpooled instance is built.
		/// </summary>
		public static FactionSectorLeaderRewards	FromDto(FactionSectorLeaderReward	dto) {
			if (null == dto) {
				return null;
			}

			return	new FactionSectorLeaderRewards()
				{
					_fightRewardCoeff = dto.fight_reward_coeff
					, _scoutDurationCoeff = dto.scout_duration_coeff
					, _scoutRewardCoeff = dto.scout_reward_coeff
					, _sendTroopsDurationCoeff = dto.send_troops_duration_coeff
				};
		}

		public double 	ScoutDurationCoeff			{ get { return _scoutDurationCoeff; } }
		public double 	SendTroopsDurationCoeff		{ get { return _sendTroopsDurationCoeff; } }
		public double 	ScoutRewardCoeff			{ get { return _scoutRewardCoeff; } }
		public double 	FightRewardCoeff			{ get { return _fightRewardCoeff; } }

		/// <summary>
		/// Duration coefficients are shown with the sign flipped: -0.2 becomes 20. Convert.ToInt32
		/// rounds to the nearest integer, with ties going to the even one.
		/// </summary>
		public int 		ScoutDurationPercentageToDisplay		{ get { return Convert.ToInt32(_scoutDurationCoeff * -100d); } }
		public int 		SendTroopsDurationPercentageToDisplay	{ get { return Convert.ToInt32(_sendTroopsDurationCoeff * -100d); } }
		/// <summary>
		/// Reward coefficients are treated as multipliers around 1: 1.15 gives (0.15 × 100) rounded
		/// to 15, and 0.9 gives -10.
		/// </summary>
		public int 		ScoutRewardPercentageToDisplay			{ get { return Convert.ToInt32((_scoutRewardCoeff - 1) * 100d); } }
		public int 		FightRewardPercentageToDisplay			{ get { return Convert.ToInt32((_fightRewardCoeff - 1) * 100d); } }

		double	_scoutDurationCoeff = 0d;
		double	_sendTroopsDurationCoeff = 0d;
		double	_scoutRewardCoeff = 0d;
		double	_fightRewardCoeff = 0d;
	}
}
