/*
 * Looks up troop data by type, or by type and level index. It lists all troop data and the troop
 * types unlocked at a given vehicle level, and gives refund coefficients for cancelling a recruit,
 * travel or upgrade.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Com.NordeVo.Core.Event;

namespace Troops
{
	public interface ITroopDataProvider : IDisposable, IEventDispatcher, IZombieDataProvider
	{
		ITroopData GetTroopData(TroopType type);
		ITroopLevelData GetTroopLevelData (TroopType type, int lvlIdx);

		IEnumerator<ITroopData> TroopsData { get; }
		IEnumerator<TroopType> GetUnlockedTroopsAtUnlockerVehicleLevel (int unlockerVehicleLevel);

		Double CancelRecruitedRefundCoeff { get; }
		Double CancelTravelRefundCoeff { get; }
		Double CancelUpgradeRefundCoeff { get; }
	}
}
