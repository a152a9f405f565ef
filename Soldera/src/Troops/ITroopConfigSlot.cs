/*
 * One configuration slot, with a lock state, the level index and name that unlock it, and the unit
 * it holds. It can recruit one unit, fill with a troop type, remove one unit or clear. Before
 * filling, it can check whether filling is possible, the price and the number of missing soldiers.
 */
using System;

using Com.NordeVo.Core.Event;

namespace Troops
{
	public interface ITroopConfigSlot : IDisposable, IEventDispatcher
	{
		Boolean IsLocked{ get; }
		Int32 UnlockLevelIndex { get; }
		String UnlockLevelName { get; }
		Boolean IsLastAddedTemporary { get; }
		TroopType HasDismissableUnit { get; }
		ITroopUnit Unit { get; }

		Boolean Clear();
		Boolean RemoveOne();
		void RecruitOne(ITroopConfigurationListener recruitListener, TroopType troopType = TroopType.NONE);
		void Fill(TroopType troopType, ITroopConfigurationListener recruitListener);
		Boolean CanFill(TroopType troopType);
		Shop.Transaction PriceToFill(TroopType troopType);
		Int32 MissingSoldiersToFill(TroopType troopType);
	}
}
