/*
 * Territory state: current and next type, remarkable, owned and lost flags, and a countdown. It
 * also holds rewards, fight results, the incoming vehicle, acceleration price, owned building,
 * army, enemy, totals, influence, difficulty and a server check flag.
 */
using Shop;
using Troops;
using Fight;
using SOLDERA.Timer;
using HQ;

namespace SOLDERA.Map
{
	public interface ITerritoryState : IPurchasable
	{

		TerritoryStateType TerritoryStateType { get; }
		bool IsRemarquable { get; }
		bool IsOwned { get; }
		bool IsLost { get; }

		Countdown Countdown { get; }
		int RemainingTimeInSeconds { get; }

		Transaction Rewards { get; }
		int RewardsInfluencePoints { get; }

		TerritoryStateType NextStateType { get; }

		IFight FightingResults { get; }
		IVehicleComing VehicleComing { get; }

		/// <summary>
		/// A TransactionItem, unlike the Transaction used for rewards and production.
		/// </summary>
		TransactionItem AccelerationPrice { get; }

		IBuildingOwned BuildingOwned { get; }

		ITroopArmy Army { get; }

		IEnemy Enemy { get; }

		FightingAbilities TotalAbilities { get; }

		Transaction TotalProduction{ get; }

		int TotalInfluencePoints { get; }

		int BaseInfluencePoints { get; }

		int Difficulty { get; }

		bool ServerShouldCheckState { get; }
	}
}
