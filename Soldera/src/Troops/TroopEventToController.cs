/*
 * Request payload sent to the army-placement controllers, naming the target, the army and the
 * listener that receives the outcome.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Fight;
using SOLDERA.Map;

namespace Troops
{
	public class TroopEventToController : TroopEvent
	{
		public enum CallServer
		{
			UNDEFINED,
			NO,
			YES
		}

		public const string EVT_TROOP_CTR_SET_ARMY_ON_TERRITORY = "EVT_TROOP_CTR_SET_ARMY_ON_TERRITORY";

		public const string EVT_TROOP_CTR_SET_ARMY_ON_SECTOR = "EVT_TROOP_CTR_SET_ARMY_ON_SECTOR";

		public const string EVT_TROOP_CTR_SET_ARMY_ON_VEHICLE = "EVT_TROOP_CTR_SET_ARMY_ON_VEHICLE";

		/// <summary>
		/// -1 means no id was given; the territory and sector commands then use the currently
		/// selected one.
		/// </summary>
		public long TerritoryId = -1L;

		public long SectorId = -1L;

		public TroopArmy Army;

		public FightLogic Fight;

		/// <summary>
		/// Left at UNDEFINED by default; the territory command skips the server only for NO.
		/// </summary>
		public CallServer ShouldCallServer;

		public ITroopConfigurationListener Listener;

		public TroopArmy ArmyOld;

		public int aboveFactionSoldiersCount = -1;

		public string aboveFactionTag;

		public int underFactionSoldiersCount = -1;

		public string underFactionTag;
	}
}
