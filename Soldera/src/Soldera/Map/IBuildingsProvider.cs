/*
 * Exposes owned buildings and upgrade, acceleration and cancel actions, each of which takes a
 * purchase listener. Only CancelUpgrade returns a bool. It also reports the one building currently
 * upgrading and a refund coefficient for cancelling.
 */
using Com.NordeVo.Core.Event;
using System;
using System.Collections;
using System.Collections.Generic;
using Shop;
using Utils = Soldera.Utils;

namespace SOLDERA.Map
{
	public interface IBuildingsProvider : IDisposable, IEventDispatcher
	{
		bool IsReady { get; }

		/// <summary>
		/// This is a property, despite its Get prefix, and takes no level argument.
		/// </summary>
		IBuildingOwned GetOwnedBuildingAtHighestLevel { get; }

		int GetOwnedBuildingHighestLevelIndex { get; }

		IEnumerator<IBuildingOwned> AllOwnedBuildings { get; }

		int AllOwnedBuildingsCount { get; }

		void UpgradeBuildingToNextLevel( IBuildingOwned buildingOwned, IPurchaseListener purchaseListener );

		void AccelerateUpgrade( IBuildingOwned buildingOwned, IPurchaseListener purchaseListener );

		bool CancelUpgrade( IBuildingOwned buildingOwned, IPurchaseListener purchaseListener );

		IBuildingOwned OwnedBuildingCurrentlyUpgrading { get; }

		bool HasBuildingCurrentlyUpgrading { get; }

		double CancelUpgradeRefundCoeff { get; }
	}
}
