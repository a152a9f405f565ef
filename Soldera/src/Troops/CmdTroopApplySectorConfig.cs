using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Shop;
using Wallet = Shop.Wallet;
using CurrencyType = Shop.CurrencyType;
using System;
using System.Collections.Generic;
using Fight;
using SOLDERA.Map;

namespace Troops
{
	/// <summary>
	/// Sur événement TroopConfigEvent.EVENT_TYPE :applique la configuration des troupes sur ITroopPlaceable 
	/// </summary>
	public class CmdTroopApplySectorConfig : BasicController, IPurchaseListener, ITroopConfigurationListener
	{
		#region AnonymousClasses

		/// <summary>
		/// Classe utilisée pour fournir des informations sur la pseudo transaction faisant foi pour
		/// acheter l'action d'incrémenter les pions nécessaires.
		/// </summary>
		class NecPurchasable : IPurchasable
		{
			private Transaction price;
			private String purchasableName;
			private TransactionItem _transactionItem = new TransactionItem(CurrencyType.TROOP_CURRENCY, 0);

			public NecPurchasable()
			{
				price = new Transaction(new List<TransactionItem> { _transactionItem });
			}

			/// <summary>
			/// Tarif de cet item.
			/// </summary>
			public Transaction Price
			{
				get { return price; }
				set { price = value; }
			}

			/// <summary>
			/// Nom de l'item à afficher au joueur.
			/// </summary>
			public String PurchasableName
			{
				get { return purchasableName; }
				set { purchasableName = value; }
			}

			public int NecTcAmount
			{
				get { return _transactionItem.Value; }
				set { _transactionItem.Value = value; }
			}
		}
		#endregion AnonymousClasses

		// DEPENDANCES //
		private IWalletManager _walletManager;
		private Com.NordeVo.Core.Event.IEventDispatcher _frontDispatcher;
		private ITransactionProvider _transactionProvider;

		// VARIABLES //
		private TroopSectorConfigurationManager _configManager;
		private ITroopConfigurationListener _configListener;
		private Wallet _configWalletCopy;
		private NecPurchasable _necPurchasable = new NecPurchasable();

		// CONSTRUCTOR //
		public CmdTroopApplySectorConfig(IWalletManager walletManager, Com.NordeVo.Core.Event.IEventDispatcher frontDispatcher, ITransactionProvider transactionProvider)
		{
			_walletManager = walletManager;
			_frontDispatcher = frontDispatcher;
			_transactionProvider = transactionProvider;
		}

		// IMPLEMENTING REQUIRED PUBLIC METHODS //
		public override void HandleEvent(string eventType, IEventData data)
		{
			if (data == null || !(data is TroopConfigEvent)) return;

			var ev = (TroopConfigEvent)data;

			var configManager = ev.TroopSectorConfigurationManager;

			if (configManager == null) return;

			// On ne peut pas avoir deux configuration en cours.
			if (_configManager != null)
			{
				if (ev.ConfigListener != null) ev.ConfigListener.OnTroopConfigurationConfirmResult(TroopConfigurationConfirmResult.ERROR_GENERIC);
				configManager.Dispose();
				return;
			}

			// Cloned once and reused; the two currency amounts are refreshed below on every event.
			if (_configWalletCopy == null)
			{
				_configWalletCopy = ((Wallet)configManager.Wallet).Clone();
			}

			_configManager = configManager;
			_configListener = ev.ConfigListener;

			// Met a jour le portefeuille de configuration.
			_necPurchasable.NecTcAmount = configManager.Wallet.GetItem(CurrencyType.TROOP_CURRENCY).Amount;
			_configWalletCopy.GetMutableItem(CurrencyType.STRONG_CURRENCY).Amount = configManager.Wallet.GetItem(CurrencyType.STRONG_CURRENCY).Amount;
			_configWalletCopy.GetMutableItem(CurrencyType.TROOP_CURRENCY).Amount = configManager.Wallet.GetItem(CurrencyType.TROOP_CURRENCY).Amount;

			// Tout les Pions nécessaires non utilisés sont stockés dans le portefeuille de configuration
			if (_necPurchasable.NecTcAmount < 0)
			{
				_configWalletCopy.GetMutableItem(CurrencyType.TROOP_CURRENCY).Amount = 0;
				_transactionProvider.StartInGamePurchase(_necPurchasable, this, _configWalletCopy);
			}
			else
			{
				OnPurchaseResult(_necPurchasable, TransactionResult.SUCCESS);
			}
		}

		// IMPLEMENTING REQUIRED PUBLIC METHODS //
		public void OnPurchaseResult(IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated = null)
		{
			// Taken into locals and cleared first, so a failed purchase leaves the command free.
			var configManager = this._configManager;
			var configListener = this._configListener;

			// On relache l'ensemble des acces au configurateur
			this._configManager = null;
			this._configListener = null;

			// si la transaction a échoué
			if (state != TransactionResult.SUCCESS)
			{
				if (configListener != null) configListener.OnTroopConfigurationConfirmResult(TroopConfigurationConfirmResult.ERROR_USER_CANCELLED);
				return;
			}

			// Met a jour la liste des troupes.
			var troops = new List<TroopUnit>();

			var slot = configManager.Slot;
			// A sector holds at most one slot; an empty slot or a NONE unit yields an empty army.
			if (slot != null)
			{
				var unit = slot.Unit;
				if (unit != null && unit.TroopType != TroopType.NONE)
				{
					troops.Add((TroopUnit) unit);
				}
			}

			// Hydrate troops
			TroopEventToController foe = _evtApplyTroops();
			foe.Army = new TroopArmy(troops);
			foe.Listener = this; // Set a bypass listener to receive the answer from the mapManager

			// -1 and null mark an absent faction above or below, matching the reset values in
			// _evtApplyTroops.
			foe.aboveFactionSoldiersCount = configManager.Sector.FactionAbove == null ? -1 : configManager.Sector.FactionAbove.FoSTotalTroopsCount;
			foe.aboveFactionTag = configManager.Sector.FactionAbove == null ? null : configManager.Sector.FactionAbove.FoSTag;
			// The sector's current troops are sent as the old army so the controller can compare
			// them with the new one.
			foe.ArmyOld = configManager.Sector.MyTroops == null ? null : new TroopArmy( new List<TroopUnit> { (TroopUnit)configManager.Sector.MyTroops});
			foe.SectorId = configManager.Sector.SectorId;
			foe.underFactionSoldiersCount = configManager.Sector.FactionUnder == null ? -1 : configManager.Sector.FactionUnder.FoSTotalTroopsCount;
			foe.underFactionTag = configManager.Sector.FactionUnder == null ? null : configManager.Sector.FactionUnder.FoSTag;
			
			//call make
			this._configManager = configManager;
			this._configListener = configListener;
			_frontDispatcher.DispatchEvent("EVT_TROOP_CTR_SET_ARMY_ON_SECTOR", foe);
		}

		private TroopEventToController __evtApplyTroop = new TroopEventToController();
		/// <summary>
		/// Resets the one shared event object to neutral values before each use; not reentrant.
		/// </summary>
		private TroopEventToController _evtApplyTroops()
		{
			__evtApplyTroop.Army = null;
			__evtApplyTroop.Fight = null;
			__evtApplyTroop.Listener = null;
			__evtApplyTroop.ShouldCallServer = TroopEventToController.CallServer.UNDEFINED;
			__evtApplyTroop.TerritoryId = -1;
			__evtApplyTroop.Troop = null;
			__evtApplyTroop.SectorId = -1;
			__evtApplyTroop.aboveFactionSoldiersCount = -1;
			__evtApplyTroop.aboveFactionTag = null;
			__evtApplyTroop.ArmyOld = null;
			__evtApplyTroop.underFactionSoldiersCount = -1;
			__evtApplyTroop.underFactionTag = null;
			return __evtApplyTroop;
		}

		public void OnTroopConfigurationConfirmResult(TroopConfigurationConfirmResult result, CallError error = null)
		{
			// The manager must be set here; it is dereferenced without a null check below.
			var configManager = this._configManager;
			var configListener = this._configListener;

			// On relache l'ensemble des acces au configurateur
			this._configManager = null;
			this._configListener = null;

			// Unused currency from the config copy is written back to the player's wallet only on
			// success.
			if (result == TroopConfigurationConfirmResult.SUCCESS)
			{
				// On repercute la monnaie non utilisée
				var strong = _walletManager.MutableWallet.GetMutableItem(CurrencyType.STRONG_CURRENCY);
				strong.Amount = _configWalletCopy.GetItem(CurrencyType.STRONG_CURRENCY).Amount;
				var troop = _walletManager.MutableWallet.GetMutableItem(CurrencyType.TROOP_CURRENCY);
				troop.Amount = _configWalletCopy.GetItem(CurrencyType.TROOP_CURRENCY).Amount;
			}

			if (configListener != null) configListener.OnTroopConfigurationConfirmResult(result);

			// Si le serveur est injoignable on laisse le configurateur actif pour retente l'appel un peu plus tard
			// Dans tout les autres cas on supprime le configurateur (succes, erreur client ou serveur, ...)
			if (result != TroopConfigurationConfirmResult.ERROR_CANT_REACH_SERVER)
			{
				configManager.Dispose();
			}
		}

		public void OnTroopRecruitResult(ITroopConfigSlot slot, TroopConfigurationRecruitResult result)
		{
		}

		public override void Dispose()
		{
			_walletManager = null;
			_frontDispatcher = null;
			_configManager = null;
			_configListener = null;
			_transactionProvider = null;
			base.Dispose();
		}
	}
}
