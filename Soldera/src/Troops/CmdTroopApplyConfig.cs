using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Fight;
using SOLDERA.Map;
using SOLDERA.Tutorial;
using Shop;
using Wallet = Shop.Wallet;
using CurrencyType = Shop.CurrencyType;
using System.Collections.Generic;
using System;

namespace Troops
{
	/// <summary>
	/// Sur événement TroopConfigEvent.EVENT_TYPE :applique la configuration des troupes sur ITroopPlaceable 
	/// </summary>
	public class CmdTroopApplyConfig : BasicController, IPurchaseListener, ITroopConfigurationListener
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
		private SOLDERA.Map.IMapLogicManager _mapManager;
		private IWalletManager _walletManager;
		private ITransactionProvider _transactionProvider;
		private Com.NordeVo.Core.Event.IEventDispatcher _frontDispatcher;
		private ITutorialLinearProvider _mTuto;

		// VARIABLES //
		private TroopConfigurationManager _configManager;
		private ITroopConfigurationListener _configListener;
		private Wallet _configWalletCopy;
		private NecPurchasable _necPurchasable = new NecPurchasable();

		// CONSTRUCTOR //
		public CmdTroopApplyConfig(ITroopLogicManager troopManager, IMapLogicManager mapManager, IWalletManager walletManager, ITransactionProvider transactionProvider, HQ.IHQInventoryProvider hqProvider, Com.NordeVo.Core.Event.IEventDispatcher frontDispatcher, ITutorialLinearProvider mTuto)
		{
			_mapManager = mapManager;
			_walletManager = walletManager;
			_transactionProvider = transactionProvider;
			_frontDispatcher = frontDispatcher;
			_mTuto = mTuto;
		}
		// IMPLEMENTING REQUIRED PUBLIC METHODS //
		public override void HandleEvent(string eventType, IEventData data)
		{
			// Ignores anything that is not a TroopConfigEvent, so a shared event type cannot reach
			// the casts below.
			if (data == null || !(data is TroopConfigEvent)) return;

			var ev = (TroopConfigEvent)data;

			var configManager = ev.TroopConfigurationManager;

			if (configManager == null) return;

			// On ne peut pas avoir deux configuration en cours.
			if (_configManager != null)
			{
				if (ev.ConfigListener != null) ev.ConfigListener.OnTroopConfigurationConfirmResult(TroopConfigurationConfirmResult.ERROR_GENERIC);
				configManager.Dispose();
				return;
			}

			// The copy is cloned once and then reused for every later configuration; only its two
			// currency amounts are refreshed below.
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
				// Nothing to buy, so the purchase result path is entered directly with success.
				OnPurchaseResult(_necPurchasable, TransactionResult.SUCCESS);
			}
		}

		public void OnPurchaseResult(IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated = null)
		{
			// The pending configurator is taken into locals and cleared, so a failure return
			// leaves the command free for the next event.
			var configManager = _configManager;
			var configListener = _configListener;

			// On relache l'ensemble des acces au configurateur
			_configManager = null;
			_configListener = null;

			// si elle a échoué 
			if (state != TransactionResult.SUCCESS)
			{
				if (configListener != null) configListener.OnTroopConfigurationConfirmResult(TroopConfigurationConfirmResult.ERROR_USER_CANCELLED);
				return;
			}

			// Met a jour la liste des troupes.
			var troops = new List<TroopUnit>();

			var slots = configManager.Slots;
			// Slots is an enumerator read once; empty slots and units of type NONE are left out of
			// the army.
			while (slots != null && slots.MoveNext())
			{
				var unit = slots.Current.Unit;
				if (unit != null && unit.TroopType != TroopType.NONE)
				{
					troops.Add((TroopUnit)unit);
				}
			}

			// Set the troops config
			var foe = _evtApplyTroops();
			foe.Army = new TroopArmy(troops);
			foe.Listener = this; // Set a bypass listener to receive the answer from the mapManager

			// On prépare le déplacement
			if (configManager.Territory != null && configManager.Territory.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE)
			{
				// A hostile zone with no soldiers is refused before anything is dispatched.
				if (foe.Army == null || foe.Army.TotalSoldiers <= 0)
				{
					if (configListener != null)
						configListener.OnTroopConfigurationConfirmResult(TroopConfigurationConfirmResult.ERROR_GENERIC);
					return;
				}

				if (!_mapManager.SetTroopsOnTerritory(null, null))
				{
					if (configListener != null)
						configListener.OnTroopConfigurationConfirmResult(TroopConfigurationConfirmResult.ERROR_GENERIC);
					return;
				}

				_frontDispatcher.DispatchEvent("EVT_TROOP_CTR_SET_ARMY_ON_VEHICLE", foe);


				// The configurator is stored again before confirming, because
				// OnTroopConfigurationConfirmResult reads and clears these fields.
				_configManager = configManager;
				_configListener = configListener;
				OnTroopConfigurationConfirmResult(TroopConfigurationConfirmResult.SUCCESS, null);
			}
			else
			{
				// On met as jour quoi qu'il arrive car il faut lancer les animations
				// Cela passera obligatoirement par la cmd du troopController qui fera le lien avec l'évent déjà existant
				_configManager = configManager;
				// Stored before dispatch so the troop controller's answer through Listener finds
				// the configurator.
				_configListener = configListener;
				_frontDispatcher.DispatchEvent("EVT_TROOP_CTR_SET_ARMY_ON_TERRITORY", foe);
			}
		}

		private TroopEventToController __evtApplyTroop = new TroopEventToController();
		/// <summary>
		/// Resets the single shared event to neutral values, with -1 meaning "no id" or "no count";
		/// not reentrant.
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
			// Expects a configurator stored by OnPurchaseResult; configListener and configManager
			// are dereferenced below without a null check.
			var configManager = _configManager;
			var configListener = _configListener;

			// On relache l'ensemble des acces au configurateur
			_configManager = null;
			_configListener = null;

			if (result == TroopConfigurationConfirmResult.SUCCESS)
			{
				// On repercute la monnaie non utilisée
				var strong = _walletManager.MutableWallet.GetMutableItem(CurrencyType.STRONG_CURRENCY);
				strong.Amount = _configWalletCopy.GetItem(CurrencyType.STRONG_CURRENCY).Amount;
				var troop = _walletManager.MutableWallet.GetMutableItem(CurrencyType.TROOP_CURRENCY);
				troop.Amount = _configWalletCopy.GetItem(CurrencyType.TROOP_CURRENCY).Amount;
			}

			configListener.OnTroopConfigurationConfirmResult(result);

			// Si le serveur est injoignable on laisse le configurateur actif pour retente l'appel un peu plus tard
			// Dans tout les autres cas on supprime le configurateur (succes, erreur client ou serveur, ...)
			if (result != TroopConfigurationConfirmResult.ERROR_CANT_REACH_SERVER)
			{
				configManager.Dispose();
			}

			if(result == TroopConfigurationConfirmResult.SUCCESS){
				_checkLinearTutorial();
			}
		}

		public void OnTroopRecruitResult(ITroopConfigSlot slot, TroopConfigurationRecruitResult result)
		{
		}

		// PRIVATE METHODS //
		private void _checkLinearTutorial()
		{
			// The tutorial step is completed only while the linear tutorial runs and is on a
			// troop-load or basic-army step.
			if (_mTuto.LinearIsComplete) return;
			ITutorialLinearStep currentStep = _mTuto.LinearCurrentStep;
			if (currentStep.Type !=  TutorialsLinearStepType.TroopLoad
				&& currentStep.Type !=  TutorialsLinearStepType.BasicArmy) return;
			//dispatcher un event vers le front pour terminer l'étape du tuto en cours
			TutorialEvent evT = new TutorialEvent();
			evT.TutorialId = _mTuto.TutorialId;
			evT.LinearStepType = currentStep.Type;
			_frontDispatcher.DispatchEvent("EVT_TUTO_CTRL_LINEAR_SET_STEP_COMPLETE", evT);
		}

		public override void Dispose()
		{
			_mapManager = null;
			_transactionProvider = null;
			_frontDispatcher = null;
			_configManager = null;
			_configListener = null;
			_mTuto = null;
			base.Dispose();
		}
	}
}
