/*
 * Serves building level data by index, or as an enumerator, behind an IsReady flag. It also gives
 * refund coefficients, range values and the required level for each slot index.
 */
using Com.NordeVo.Core.Event;
using System;
using System.Collections;
using System.Collections.Generic;

namespace SOLDERA.Map
{
	public interface IBuildingsDataProvider : IDisposable, IEventDispatcher
	{
		bool IsReady { get; }

		/// <summary>
		/// This is an enumerator rather than an enumerable, so callers must call MoveNext before
		/// reading Current.
		/// </summary>
		IEnumerator<IBuildingLevelData> BuildingsLevelsData { get; }

		IBuildingLevelData GetBuildingLevelDataAtIndex( int index );
		
		int GetRequiredLevelToUnlockSlotAtIndex( int index );

		int BuildingsLevelsCount { get; }

		double UpgradeRefundCoeff { get; }

		double ScoutRefundCoeff { get; }

		int ScoutFogOfWarMultiplier { get; }
		
		int SecuredZoneVisibilityRange { get; }

		int MaximumEnemyAttackRange { get; }
	}
}
