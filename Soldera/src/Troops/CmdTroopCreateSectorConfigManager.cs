/*
 * Handles a troop configuration event by building a TroopSectorConfigurationManager from the
 * injected providers and the event's troops. The result is written to the event's
 * TroopSectorConfigurationManager property. CmdTroopApplySectorConfig reads that property and
 * returns early when it is null, so this command has to handle the event before the apply command
 * does.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Map;
using SOLDERA.Timer;
using Shop;

namespace Troops
{
	/// <summary>
	/// Sur événement TroopConfigEvent.EVENT_TYPE : Crée une instance de TroopSectorConfigurationManager 
	/// et met a jour TroopConfigEvent.TroopSectorConfigurationManager
	/// </summary>
	public class CmdTroopCreateSectorConfigManager : BasicController
	{
		// DEPENDANCES //
		private ITroopLogicManager _troopManager;
		private ISectorProvider _sectorProvider;
		private IWalletProvider _walletProvider;
		private ITransactionProvider _transactionProvider;
		private ICountdownProvider _countdownProvider;
		private IDateProvider _dateProvider;
		private Com.NordeVo.Core.Event.IEventDispatcher _frontDispatcher;

		// CONSTRUCT //
		public CmdTroopCreateSectorConfigManager(ITroopLogicManager troopManager,
			ISectorProvider sectorProvider,
			IWalletProvider walletProvider,
			ITransactionProvider transactionProvider,
			IEventDispatcher frontDispatcher,
			ICountdownProvider countdownProvider,
			IDateProvider dateProvider)
		{
			_troopManager = troopManager;
			_sectorProvider = sectorProvider;
			_walletProvider = walletProvider;
			_transactionProvider = transactionProvider;
			_frontDispatcher = frontDispatcher;
			_countdownProvider = countdownProvider;
			_dateProvider = dateProvider;
		}

		// REQUIRED METHODS //
		public override void HandleEvent(string eventType, IEventData data)
		{
			if (data == null || !(data is TroopConfigEvent)) return;

			var ev = (TroopConfigEvent)data;

			// A new manager is built on each event, overwriting any already set there. The
			// arguments here come in a different order from this command's own constructor
			// parameters: the countdown and date providers follow the transaction provider.
			ev.TroopSectorConfigurationManager = new TroopSectorConfigurationManager(_troopManager,
				ev.Troops,
				_sectorProvider,
				_walletProvider,
				_transactionProvider,
				_countdownProvider,
				_dateProvider,
				_frontDispatcher);
		}

		public override void Dispose()
		{
			_troopManager = null;
			_sectorProvider = null;
			_walletProvider = null;
			_transactionProvider = null;
			_frontDispatcher = null;
			_countdownProvider = null;
			_dateProvider = null;
			base.Dispose();
		}
	}
}
