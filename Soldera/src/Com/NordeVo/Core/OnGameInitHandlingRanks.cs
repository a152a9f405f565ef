/*
 * Values for IGameActor.OnGameInitHandlingRank, which orders game-init handling; the constants are
 * 100 apart and all distinct, leaving room to slot a new actor between two.
 */
namespace Com.NordeVo.Core
{
	/// <summary>
	/// Enumerates game init handling order ranks.
	/// </summary>
	public static class OnGameInitHandlingRanks {
		public const int CallsManager			= 100;
		public const int TroopLogicManager		= 200;
		public const int HqLogicManager			= 300;
		public const int MapLogicManager		= 400;
		public const int InfluenceManager		= 500;
		public const int UserLevelManager		= 600;
		public const int QuestsManager			= 700;
		public const int FactionsManager		= 800;
		public const int ChatManager			= 900;
		public const int LocalChatManager		= 1000;
		public const int WebviewEventsManager	= 1100;
	}
}
