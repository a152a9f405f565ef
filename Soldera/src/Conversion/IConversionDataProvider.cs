/*
 * Exposes conversion reference values as integer sequences, one getter per game action. The
 * actions are scouting, troop transport, troop upgrade, task lists, timed tasks, and building and
 * vehicle upgrades, each measured in distance, duration seconds or strong currency. Each getter
 * returns an IEnumerator<int>, so a caller must call MoveNext before reading the first Current.
 */
using Com.NordeVo.Core.Event;
using System.Collections.Generic;

namespace Conversion
{
	/// <summary>
	/// Collection of ReferenceValues and RegressionsModels.
	/// </summary>
	public interface IConversionDataProvider : System.IDisposable, IEventDispatcher
	{
		bool IsReady { get; }

		IEnumerator<int> GetScoutDistance();

		IEnumerator<int> GetScoutDurationSeconds();

		IEnumerator<int> GetScoutStrongCurrency();

		/// <summary>
		/// The only getter with an argument: the level index chooses which sequence is read.
		/// </summary>
		IEnumerator<int> GetScoutTroopCurrency(int rvLevelIndex);

		IEnumerator<int> GetTroopTransportDistance();

		IEnumerator<int> GetTroopTransportDurationSeconds();

		IEnumerator<int> GetTroopTransportStrongCurrency();

		IEnumerator<int> GetTroopUpgradeDurationSeconds();

		IEnumerator<int> GetTroopUpgradeStrongCurrency();

		IEnumerator<int> GetTasksListDurationSeconds();

		IEnumerator<int> GetTasksListStrongCurrency();

		IEnumerator<int> GetTaskTimedDurationSeconds();

		IEnumerator<int> GetTaskTimedStrongCurrency();

		IEnumerator<int> GetBuildingUpgradeDurationSeconds();

		IEnumerator<int> GetBuildingUpgradeStrongCurrency();

		IEnumerator<int> GetVehicleUpgradeDurationSeconds();

		IEnumerator<int> GetVehicleUpgradeStrongCurrency();
	}
}
