/*
 * Recomputes HQ-derived state after an inventory check, and starts vehicle travel.
 * CmdHqCheckInventory's HandleEvent builds a per-currency stock table and lets the HQ manager fill
 * it. It then walks the wallet, locking currencies that are gated by vehicle levels and capping
 * every non-strong amount to its stock. Finally it pushes vehicle levels and owned vehicle lists
 * into the troop, map, quests and faction managers. CmdHqStartTravel checks an HQEvent and hands
 * its vehicle, duration and start timestamp to the HQ manager.
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using HQ;
using SOLDERA.Map;
using Faction;
using Shop;
using CurrencyType = Shop.CurrencyType;
using Currency = Shop.Currency;
using WalletItem = Shop.WalletItem;
using Troops;
using UnityEngine;
using Quests;

namespace HQ {
    public class CmdHqCheckInventory : BasicController
    {
        private IShopManager _shopManager;
        private IHQManager _hqManager;
        private ITroopLogicManager _troopManager;
        private IMapLogicManager _mapManager;
        private IQuestsLogicManager _questsManager;
        private IFactionsManager _factionsManager;
        /// <summary>
        /// Reused across calls: it is cleared and refilled on every HandleEvent, so it only holds
        /// the stocks of the latest run.
        /// </summary>
        private Dictionary<CurrencyType, int> _dMaxStocks = new Dictionary<CurrencyType, int>();
        public CmdHqCheckInventory(IShopManager shopManager, IHQManager hqManager, ITroopLogicManager troopManager, IMapLogicManager mapManager, IQuestsLogicManager questsManager, IFactionsManager factionsManager)
        {
            this._shopManager = shopManager;
            this._hqManager = hqManager;
            this._troopManager = troopManager;
            this._mapManager = mapManager;
            this._questsManager = questsManager;
            this._factionsManager = factionsManager;
        }
        public override void HandleEvent(string eventType, IEventData data)
        {
            int currenciesCount = this._shopManager.CurrenciesCount;
            this._dMaxStocks.Clear();
            for (int i = 0; i < currenciesCount; i++)
            {
                Currency currency = this._shopManager.CurrenciesData[i];
                // Every known currency starts at 0; Add throws if CurrenciesData lists the same
                // currency type twice.
                this._dMaxStocks.Add(currency.Type, 0);
            }
            // The same dictionary instance is passed in, so whatever values it holds after this
            // call are the caps applied in the wallet loop below.
            this._hqManager.UpdateCurrenciesMaxStocks(this._dMaxStocks);
            List<WalletItem> mutableItems = this._shopManager.MutableWallet.MutableItems;
            currenciesCount = mutableItems.Count;
            for (int i = 0; i < currenciesCount; i++)
            {
                WalletItem walletItem = mutableItems[i];
                Currency currency = walletItem.Currency;
                // A currency with no level constraint is always unlocked.
                if (currency.LevelConstraint == null)
                {
                    walletItem.IsLocked = false;
                }
                else
                {
                    switch (currency.LevelConstraint.Type)
                    {
                        case Level.LevelDataType.VEHICLE_RV:
                            // Locked while the best owned RV level index is below the required
                            // index. For example, owned 2 and required 3 gives locked, and owned 3
                            // unlocks it.
                            walletItem.IsLocked = (this._hqManager.GetOwnedVehicleHighestLevelIndex(VehicleType.RV) < currency.LevelConstraint.Index);
                            break;
                        case Level.LevelDataType.VEHICLE_TROOPS_RECRUITMENT:
                            walletItem.IsLocked = (this._hqManager.GetOwnedVehicleHighestLevelIndex(VehicleType.TROOPS_RECRUITMENT) < currency.LevelConstraint.Index);
                            break;
                        // Constraint types other than the two vehicle kinds never lock a currency.
                        default:
                            walletItem.IsLocked = false;
                            break;
                    }
                }
                // Strong currency has no cap. Every other currency takes its cap from the stock
                // table, whose indexer throws if the wallet holds a type missing from
                // CurrenciesData. An amount of 150 against a max of 100 is clamped to 100.
                if (currency.Type != CurrencyType.STRONG_CURRENCY)
                {
                    walletItem.MaxAmount = this._dMaxStocks[currency.Type];
                    if (walletItem.Amount > walletItem.MaxAmount)
                    {
                        walletItem.Amount = walletItem.MaxAmount;
                    }
                }
            }
            this._troopManager.RecruitmentVehicleLevelIndex = this._hqManager.GetOwnedVehicleHighestLevelIndex(VehicleType.TROOPS_RECRUITMENT);
            this._mapManager.RVLevel = this._hqManager.GetOwnedVehicleHighestLevel(VehicleType.RV);
            this._mapManager.ScoutVehicles = this._hqManager.GetMutableOwnedVehicles(VehicleType.SCOUT, true);
            this._mapManager.TransportVehicles = this._hqManager.GetMutableOwnedVehicles(VehicleType.TROOPS_TRANSPORT, true);
            IVehicleOwned ownedVehicle = this._hqManager.GetOwnedVehicle(VehicleType.RV);
            // Uses the level being built or upgraded to if there is one, otherwise the current
            // level.
            int rvLevel = (ownedVehicle.ActiveLevel != null) ? ownedVehicle.ActiveLevel.LevelIndex : ownedVehicle.LevelIndex;
            // RVLevel is set through the concrete type, so the injected quests manager must be a
            // QuestsLogicManager; any other implementation makes this cast throw.
            QuestsLogicManager questsLogicManager = (QuestsLogicManager)this._questsManager;
            questsLogicManager.RVLevel = rvLevel;
            IVehicleOwned ownedVehicle2 = this._hqManager.GetOwnedVehicle(VehicleType.FACTION);
            // The faction vehicle counts as owned once it is built, or while an already-levelled
            // one is upgrading. Under construction at index 0 gives false; under construction at
            // index 1 gives true.
            this._factionsManager.UserHasFactionVehicle = (ownedVehicle2 != null && (!ownedVehicle2.IsUnderConstruction || ownedVehicle2.LevelIndex > 0));
        }
        public override void Dispose()
        {
            this._shopManager = null;
            this._hqManager = null;
            this._factionsManager = null;
            base.Dispose();
        }
    }
    public class CmdHqStartTravel : BasicController
    {
        private IHQManager _hqManager;
        public CmdHqStartTravel(IHQManager hqManager)
        {
            this._hqManager = hqManager;
        }
        public override void HandleEvent(string eventType, IEventData data)
        {
            // Missing data or data of another event type is ignored.
            if (data == null || !(data is HQEvent))
            {
                return;
            }
            HQEvent hqEvent = (HQEvent)data;
            global::HQ.IVehicleOwned vehicle = hqEvent.Vehicle;
            // Only concrete VehicleOwned instances with a positive duration are sent on; a zero or
            // negative TimeInSeconds is dropped without any message.
            if (vehicle == null || !(vehicle is global::HQ.VehicleOwned) || hqEvent.TimeInSeconds <= 0)
            {
                return;
            }
            this._hqManager.StartTravel((VehicleOwned)vehicle, hqEvent.TimeInSeconds, hqEvent.TravelStartTimestamp);
        }
        public override void Dispose()
        {
            this._hqManager = null;
            base.Dispose();
        }
    }
}
