/*
 * Gives access to owned troops, either one by troop type or all of them through an enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Com.NordeVo.Core.Event;

namespace Troops
{
	public interface ITroopInventoryProvider : IDisposable, IEventDispatcher, ITroopDataProvider, IZombieDataProvider
	{
		ITroop GetTroop(TroopType troopType);
		IEnumerator<ITroop> AllTroops { get; }
	}
}
