/*
 * Handles a troop configuration event by building a fresh TroopConfigurationManager from the
 * injected services and the event's troops. The manager is stored on the event itself rather than
 * returned. CmdTroopApplyConfig reads that same property and does nothing while it is null, so
 * this command has to process the event before the apply command does.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using HQ;
using SOLDERA.Map;
using Shop;

namespace Troops
{
	/// <summary>
	/// Sur événement TroopConfigEvent.EVENT_TYPE : Crée une instance de TroopConfigurationManager 
	/// et met a jour TroopConfigEvent.TroopConfigurationManager
	/// </summary>
	public class CmdTroopCreateConfigManager : BasicController
	{
		// DEPENDANCES //
		private ITroopLogicManager _troopManager;
		private IMapLogicManager _mapManager;
		private IWalletProvider _walletProvider;
		private ITransactionProvider _transactionProvider;
		private IBuildingsDataProvider _buildingsDataProvider;
		/// <summary>
		/// Used only to look up the owned troops-transport vehicle when a manager is built.
		/// </summary>
		private IHQInventoryProvider _hqProvider;
		private Com.NordeVo.Core.Event.IEventDispatcher _frontDispatcher;
		private SOLDERA.Tutorial.ITutorialLinearProvider _mTuto;

		// CONSTRUCT //
		public CmdTroopCreateConfigManager(ITroopLogicManager troopManager,
			IMapLogicManager mapManager,
			IWalletProvider walletProvider,
			ITransactionProvider transactionProvider,
			IBuildingsDataProvider buildingsDataProvider,
			IHQInventoryProvider hqProvider,
			IEventDispatcher frontDispatcher,
			SOLDERA.Tutorial.ITutorialLinearProvider mTuto)
		{
			_troopManager = troopManager;
			_mapManager = mapManager;
			_walletProvider = walletProvider;
			_transactionProvider = transactionProvider;
			_buildingsDataProvider = buildingsDataProvider;
			_hqProvider = hqProvider;
			_frontDispatcher = frontDispatcher;
			_mTuto = mTuto;
		}

		// REQUIRED METHODS //
		public override void HandleEvent(string eventType, IEventData data)
		{
			if (data == null || !(data is TroopConfigEvent)) return;

			var ev = (TroopConfigEvent)data;

			// Overwrites any manager already set on the event. The owned troops-transport vehicle
			// is fetched again for each event, so every new manager gets the current one.
			ev.TroopConfigurationManager = new TroopConfigurationManager(_troopManager,
				ev.Troops,
				_mapManager,
				_walletProvider,
				_transactionProvider,
				_buildingsDataProvider,
				_hqProvider.GetOwnedVehicle(VehicleType.TROOPS_TRANSPORT),
				_frontDispatcher,
				_mTuto);
		}

		public override void Dispose()
		{
			_troopManager = null;
			_mapManager = null;
			_walletProvider = null;
			_transactionProvider = null;
			_frontDispatcher = null;
			_mTuto = null;
			base.Dispose();
		}
	}
}
