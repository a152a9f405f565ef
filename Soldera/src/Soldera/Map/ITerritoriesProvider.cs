/*
 * Action and read side of territories. It covers vehicle sends, building moves and builds,
 * acceleration and cancel, and fight launches through a listener, plus scout and fight collection.
 * It also gives territory lookups, visible, owned, lost and remarkable lists, incoming vehicles,
 * selection, refund coefficients and range values.
 */
using Com.NordeVo.Core.Event;
using System;
using System.Collections.Generic;
using Fight;
using HQ;
using Shop;
using Utils = SOLDERA.Map.Utils;
using SOLDERA.Map.Utils;
using System.Collections;

namespace SOLDERA.Map
{
	public interface ITerritoriesProvider : IDisposable, IEventDispatcher
	{
		bool IsReady { get; }

		void SendScoutVehicle( ITerritory territory, IPurchaseListener purchaseListener );

		void SendTransportVehicle( ITerritory territory, IPurchaseListener purchaseListener );
		void MoveBuilding( IBuildingOwned building, TileCoordQr newCoord, IPurchaseListener purchaseListener );

		void Accelerate( ITerritory territory, IPurchaseListener purchaseListener );

		/// <summary>
		/// There are two overloads: only the second takes a purchase listener, and both return a
		/// bool.
		/// </summary>
		bool Cancel( ITerritory territory );
		bool Cancel( ITerritory territory, IPurchaseListener purchaseListener );

		void LaunchFight( ITerritory territory, ILaunchFightListener listener );
		bool IsRequestingFightResults { get; }

		void BuildBuildingOnTerritory( ITerritory territory, IPurchaseListener listener );

		List<ITerritory> RemarquableTerritories { get; }
		List<ITerritory> VisibleTerritories { get; }
		bool IsInFogOfWar( long TerritoryId );

		List<ITerritory> LostTerritories { get; }
		List<ITerritory> OwnedTerritories { get; }
		int OwnedTerritoriesCount { get; }

		/// <summary>
		/// Three overloads resolve a territory from q and r, from a TileCoordQr or from an id.
		/// </summary>
		ITerritory GetTerritory( int q, int r);
		ITerritory GetTerritory( TileCoordQr coord);
		ITerritory GetTerritory( long id );

		/// <summary>
		/// This is an enumerator, so call MoveNext before reading Current.
		/// </summary>
		IEnumerator<IVehicleComing> AllVehiclesComing { get; }

		ITerritory SelectedTerritory { get; }
		TerritorySelectionType SelectedTerritorySelectionType { get; }

		void CollectScout( ITerritory territory );
		
		/// <summary>
		/// Returns a CollectResult, while CollectScout returns nothing.
		/// </summary>
		CollectResult CollectFight( ITerritory territory );

		double CancelScoutRefundCoeff { get; }
		double CancelTroopsTransportRefundCoeff { get; }

		int ScoutFogOfWarMultiplier { get; }
		
		int SecuredZoneVisibilityRange { get; }

		void CollectCachedTerritory();

		ITileCoordQr LinearTutorialTerrQr { get; }

		int CollectableTasksCount { get; }

		void InvalidateDistances();
	}
}
