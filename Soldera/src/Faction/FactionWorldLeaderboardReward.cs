/*
 * FactionWorldLeaderboardReward pairs a rank index with the top-ten and other-places reward
 * amounts from a world leaderboard reward DTO. The rank comes from the caller, not from the DTO.
 */
using Com.NordeVo.Calls.Dto;

namespace Faction
{
	public class FactionWorldLeaderboardReward : IFactionWorldLeaderboardReward
	{
		public FactionWorldLeaderboardReward() {
		}

		/// <summary>
		/// A null DTO gives null; otherwise a new instance is built on each call.
		/// </summary>
		public static FactionWorldLeaderboardReward	FromDto(Com.NordeVo.Calls.Dto.FactionWorldLeaderboardReward	dto, int rank) {
			if (null == dto) {
				return null;
			}

			return new FactionWorldLeaderboardReward()
				{
					_rank = rank
					, _topTenReward = dto.top_ten
					, _othersReward = dto.others
				};
		}

		public int	RankIndex			{ get { return _rank; } }
		public int	TopTenRewardSC		{ get { return _topTenReward; } }
		public int	OthersRewardSC		{ get { return _othersReward; } }

		int			_rank = 0;
		int			_topTenReward = 0;
		int			_othersReward = 0;
	}
}
