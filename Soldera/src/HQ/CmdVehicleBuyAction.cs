/*
 * Handles vehicle purchase requests (buy, upgrade, accelerate, cancel upgrade) in three stages:
 * HandleEvent checks the request and starts a shop purchase against a cloned wallet, then
 * OnPurchaseResult works out the new level indices and construction end time, then the request
 * completes. RV and FACTION vehicles need a server call action, shown with a busy popup, whose
 * answer arrives in OnCallActionResult or OnCallActionError. Other vehicles complete at once
 * through _onCallSuccess. On success, the cloned wallet is applied, analytics are logged and the
 * request's listener is told. _evt and _cai hold the single request in flight, and _release clears
 * them.
 */
using System;
using System.Collections.Generic;

using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.UI;
using Shop;
using Analytics;
using AnalyticsEvent = Analytics.AnalyticsEvent;
using Wallet = Shop.Wallet;

namespace HQ
{
    /// <summary>
    /// The same instance is passed to the shop manager as purchase listener and to the calls maker
    /// as call-action handler, so both asynchronous answers come back here.
    /// </summary>
    public class CmdVehicleBuyAction : BasicController, ICallActionHandler, IPurchaseListener
    {
        private ICallsMaker _callsMaker    = null;
        private IShopManager _shopManager  = null;
        private IDateProvider _dateProvider  = null;
        private IEventDispatcher _frontDispatcher = null;
        private IHQInventoryProvider _hqProvider = null;
        private Troops.ITroopLogicProvider _troopProvider = null;

        /// <summary>
        /// Call action waiting for a server answer; it is set only by AddCallAction in
        /// OnPurchaseResult and is matched against answers by action_id.
        /// </summary>
        private CallActionIn _cai       = null;
        /// <summary>
        /// Request being processed, from acceptance in HandleEvent until _release; while set, new
        /// requests are refused.
        /// </summary>
        private VehicleActionPurchaseEvent _evt = null;

        private PopupBusy popupBusy = null;

        /// <summary>
        /// One analytics event object is reused for every LOG_EVENT dispatch; only its EventData is
        /// replaced between dispatches.
        /// </summary>
        private AnalyticsEvent _evtAnalytics = new AnalyticsEvent();

        public CmdVehicleBuyAction(ICallsMaker callsMaker, IShopManager shopManager, IDateProvider dateProvider, IEventDispatcher frontDispatcher, IHQInventoryProvider hqProvider, Troops.ITroopLogicProvider troopProvider)
        {
            _callsMaker  = callsMaker;
            _shopManager = shopManager;
            _dateProvider = dateProvider;
            _frontDispatcher = frontDispatcher;
            _hqProvider = hqProvider;
            _troopProvider = troopProvider;
        }

        /// <summary>
        /// Any popup already shown is hidden first, so this class references at most one busy
        /// popup.
        /// </summary>
        private void ShowPopupBusy()
        {
            HidePopupBusy();
            popupBusy = PopupManager.GetInstance().CreatePopupBusy();
        }

        private void HidePopupBusy()
        {
            if (popupBusy != null)
            {
                popupBusy.Hide();
                popupBusy = null;
            }
        }

        public override void HandleEvent(string eventType, IEventData data)
        {
            // Data of any other type is ignored without telling anyone.
            if (data == null || !(data is VehicleActionPurchaseEvent))
                return;

            VehicleActionPurchaseEvent event_ = (VehicleActionPurchaseEvent)data;
            //If we receive this event, player tries to buy a vehicle
            if (event_.InGamePurchasable == null
                    || (event_.PurchaseType != HQPurchaseType.AccelerateVehicle
                        && event_.PurchaseType != HQPurchaseType.BuyVehicle
                        && event_.PurchaseType != HQPurchaseType.CancelVehicleUpgrade
                        && event_.PurchaseType != HQPurchaseType.UpgradeVehicle))
            {
                if (event_.InGamePurchaseListener != null)
                    event_.InGamePurchaseListener.OnPurchaseResult(event_.InGamePurchasable, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
                return;
            }

            // Only one request may run at a time: while a previous one waits on the shop or the
            // server, a new one gets ERROR_GENERIC and the stored request is left alone.
            if (_evt != null || _cai != null)
            {
                if (event_.InGamePurchaseListener != null)
                    event_.InGamePurchaseListener.OnPurchaseResult(event_.InGamePurchasable, TransactionResult.ERROR_GENERIC);
                return;
            }

            _evt = event_;
            // The purchase runs against a clone of the mutable wallet. The clone replaces the live
            // wallet only through ApplyWallet in _onCallSuccess, so failure paths never apply it.
            _evt.TemporaryWallet = _shopManager.MutableWallet.Clone();
            // The shop answers through OnPurchaseResult on this instance.
            _shopManager.StartInGamePurchase(_evt.InGamePurchasable, this, _evt.TemporaryWallet);
        }

        #region Call response handling
        /// <summary>
        /// Last step of a successful request, reached either directly from OnPurchaseResult or
        /// after a matching server answer.
        /// </summary>
        void _onCallSuccess()
        {
            if (_evt == null || _evt.InGamePurchasable == null)
            {
                _release();
                return;
            }

            // Values are copied out first because _release clears _evt, and the wallet, the
            // analytics and the listener call below still need them.
            IPurchasable purchasable = _evt.InGamePurchasable;
            IPurchaseListener listener = _evt.InGamePurchaseListener;
            HQPurchaseType purchaseType = _evt.PurchaseType;
            Wallet wallet = (Wallet)_evt.TemporaryWallet;

            _release();

            // Only now does the wallet charged by the purchase become the shop's wallet.
            _shopManager.ApplyWallet(wallet);

            _evtAnalytics.SenderType = AnalyticsSenderType.SOLDERA;
            // Buying and upgrading both log vehicle_purchase, plus rv_purchase for an RV; then
            // each logs its own specific event.
            if (purchaseType == HQPurchaseType.BuyVehicle || purchaseType == HQPurchaseType.UpgradeVehicle)
            {
                AnalyticsEventDataSOLDERA analyticsEvtSOLDERA = AnalyticsEventDataSOLDERA.Create(AnalyticsEventType.vehicle_purchase);
                _evtAnalytics.EventData = analyticsEvtSOLDERA;
                _frontDispatcher.DispatchEvent("LOG_EVENT", _evtAnalytics);
                if (((IVehicleLevelData)(IVehicle)purchasable).VehicleType == VehicleType.RV)
                {
                    analyticsEvtSOLDERA = AnalyticsEventDataSOLDERA.Create(AnalyticsEventType.rv_purchase);
                    _evtAnalytics.EventData = analyticsEvtSOLDERA;
                    _frontDispatcher.DispatchEvent("LOG_EVENT", _evtAnalytics);
                }

                if (purchaseType == HQPurchaseType.BuyVehicle)
                {
                    analyticsEvtSOLDERA = AnalyticsEventDataSOLDERA.Create(AnalyticsEventType.vehicle_buy);
                    // The count adds one to the owned vehicles count; for example, 3 owned
                    // vehicles are reported as 4.
                    analyticsEvtSOLDERA.AddParameter(AnalyticsEventParamNameSOLDERA.Count.ToString(), _hqProvider.AllOwnedVehiclesCount + 1);
                    _evtAnalytics.EventData = analyticsEvtSOLDERA;
                    _frontDispatcher.DispatchEvent("LOG_EVENT", _evtAnalytics);
                    if (((IVehicleLevelData)(IVehicle)purchasable).VehicleType == VehicleType.SCOUT)
                    {
                        analyticsEvtSOLDERA = AnalyticsEventDataSOLDERA.Create(AnalyticsEventType.scout_buy);
                        analyticsEvtSOLDERA.AddParameter(AnalyticsEventParamNameSOLDERA.Count.ToString(), _hqProvider.GetOwnedVehiclesCount(VehicleType.SCOUT) + 1);
                        _evtAnalytics.EventData = analyticsEvtSOLDERA;
                        _frontDispatcher.DispatchEvent("LOG_EVENT", _evtAnalytics);
                    }
                }
                else if (purchaseType == HQPurchaseType.UpgradeVehicle)
                {
                    analyticsEvtSOLDERA = AnalyticsEventDataSOLDERA.Create(AnalyticsEventType.vehicle_upgrade);
                    _evtAnalytics.EventData = analyticsEvtSOLDERA;
                    _frontDispatcher.DispatchEvent("LOG_EVENT", _evtAnalytics);
                    if (((IVehicleLevelData)(IVehicle)purchasable).VehicleType == VehicleType.TROOPS_RECRUITMENT)
                    {
                        // The recruitment center's level index plus one is compared with each
                        // troop's level constraint; for example, a LevelIndex of 1 gives 2.
                        int recruitmentCenterLevelIndex = ((IVehicleLevelData)(_hqProvider.GetOwnedVehicle(VehicleType.TROOPS_RECRUITMENT))).LevelIndex + 1;
                        // The troop enumerator is consumed here and is not reset afterwards.
                        IEnumerator<Troops.ITroopData> iterator = _troopProvider.TroopsData;
                        int troopsUnlockedCount = 0;
                        while(iterator.MoveNext())
                        {
                            Troops.ITroopLevelData level = iterator.Current.Levels[0];
                            // Only each troop's first level is checked. A troop is skipped only
                            // when its price has a level constraint whose Index is above the
                            // computed value: with 2, a constraint of 3 is skipped and a
                            // constraint of 2 is counted. Troops without a price or a constraint
                            // always count.
                            if(level.LevelPrice != null && level.LevelPrice.HasLevelConstraint && recruitmentCenterLevelIndex < level.LevelPrice.LevelConstraint.Index)
                            {
                                continue;
                            }
                            troopsUnlockedCount++;
                        }
                        analyticsEvtSOLDERA = AnalyticsEventDataSOLDERA.Create(AnalyticsEventType.troops_unlocked);
                        analyticsEvtSOLDERA.AddParameter(AnalyticsEventParamNameSOLDERA.Count.ToString(), troopsUnlockedCount);
                        _evtAnalytics.EventData = analyticsEvtSOLDERA;
                        _frontDispatcher.DispatchEvent("LOG_EVENT", _evtAnalytics);
                    }
                }
            }
            else if (purchaseType == HQPurchaseType.CancelVehicleUpgrade)
            {
                AnalyticsEventDataSOLDERA analyticsEvtSOLDERA = AnalyticsEventDataSOLDERA.Create(AnalyticsEventType.vehicle_upgrade);
                // A cancellation reuses the vehicle_upgrade event and marks it with a cancel
                // parameter.
                analyticsEvtSOLDERA.AddParameter("cancel", true);
                _evtAnalytics.EventData = analyticsEvtSOLDERA;
                _frontDispatcher.DispatchEvent("LOG_EVENT", _evtAnalytics);
            }

            // The listener learns of success only after the wallet is applied and the analytics
            // are sent.
            if (listener != null)
                listener.OnPurchaseResult(purchasable, TransactionResult.SUCCESS);
        }
        #endregion

        #region IPurchaseLitener implementation
        /// <summary>
        /// Shop callback for the purchase started in HandleEvent. It either ends the request, or
        /// computes the level state and sends a server call, or completes locally.
        /// </summary>
        public void OnPurchaseResult(IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated = null)
        {
            // With no request pending there is no one to report to, so state is only cleared.
            if (_evt == null)
            {
                _release();
                return;
            }

            // The answer must concern the stored purchasable, and that purchasable must be an
            // owned vehicle or a vehicle for sale, because the code below casts to those types.
            if (purchased != _evt.InGamePurchasable
                    || (!(_evt.InGamePurchasable is VehicleOwned) && !(_evt.InGamePurchasable is VehicleForSale)))
            {
                if (_evt.InGamePurchaseListener != null)
                    _evt.InGamePurchaseListener.OnPurchaseResult(_evt.InGamePurchasable, TransactionResult.ERROR_GENERIC);
                _release();
                return;
            }

            // A shop failure is passed through unchanged to the request's listener, including any
            // purchasable that needs to be accelerated.
            if (state != TransactionResult.SUCCESS)
            {
                if (_evt.InGamePurchaseListener != null)
                    _evt.InGamePurchaseListener.OnPurchaseResult(_evt.InGamePurchasable, state, needsToBeAccelerated);
                _release();
                return;
            }

            VehicleOwned vo = _evt.InGamePurchasable as VehicleOwned;
            VehicleForSale vs = _evt.InGamePurchasable as VehicleForSale;

            // These values stay at -1 when a case does not set them, and are passed as they are to
            // the call builders.
            int levelIndex = -1;
            int nextLevelIndex = -1;
            long upgradeEndTimestamp = -1;
            CallActionsUtility playerActionsUtility = CallActionsUtility.Instance;
            bool sendCallAction = false;

            if (_evt.PurchaseType == HQPurchaseType.BuyVehicle)
            {
                // A timed purchase starts construction: nextLevelIndex is 0 and levelIndex stays
                // -1. An untimed one sets levelIndex 0 directly.
                if (vs.LevelPrice.HasTimeConstraint)
                {
                    // The time constraint in seconds is multiplied by 1000 before it is added to
                    // the current timestamp; for example, 90 seconds adds 90000.
                    upgradeEndTimestamp = _dateProvider.SafeNowTimestampUTC + Convert.ToInt64(vs.LevelPrice.TimeInSeconds * 1000);
                    nextLevelIndex = 0;
                }
                else
                {
                    levelIndex = 0;
                }
                // Among new purchases, only FACTION vehicles go through a server call; an RV is
                // checked only on owned vehicles.
                sendCallAction = vs.VehicleType == VehicleType.FACTION;
            }
            else if (_evt.PurchaseType == HQPurchaseType.UpgradeVehicle)
            {
                // A timed upgrade keeps the current level and records the next level as pending
                // with an end time. An untimed one moves levelIndex straight to the next level.
                if (((IVehicleLevelData)vo.NextLevel).LevelPrice.HasTimeConstraint)
                {
                    upgradeEndTimestamp = _dateProvider.SafeNowTimestampUTC + Convert.ToInt64(((IVehicleLevelData)vo.NextLevel).LevelPrice.TimeInSeconds * 1000);
                    nextLevelIndex = ((IVehicleLevelData)vo.NextLevel).LevelIndex;
                    levelIndex = vo.LevelIndex;
                }
                else
                {
                    levelIndex = ((IVehicleLevelData)vo.NextLevel).LevelIndex;
                }
                sendCallAction = vo.VehicleType == VehicleType.RV || vo.VehicleType == VehicleType.FACTION;
            }
            else if (_evt.PurchaseType == HQPurchaseType.AccelerateVehicle)
            {
                // Acceleration and cancellation make sense only while construction is in progress;
                // otherwise the listener gets ERROR_NOTHING_TO_PURCHASE.
                if (!vo.IsUnderConstruction)
                {
                    if (_evt.InGamePurchaseListener != null)
                        _evt.InGamePurchaseListener.OnPurchaseResult(_evt.InGamePurchasable, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
                    _release();
                    return;
                }
                levelIndex = vo.LevelIndex;
                sendCallAction = vo.VehicleType == VehicleType.RV || vo.VehicleType == VehicleType.FACTION;
            }
            else if (_evt.PurchaseType == HQPurchaseType.CancelVehicleUpgrade)
            {
                if (!vo.IsUnderConstruction)
                {
                    if (_evt.InGamePurchaseListener != null)
                        _evt.InGamePurchaseListener.OnPurchaseResult(_evt.InGamePurchasable, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
                    _release();
                    return;
                }
                // Cancelling sets the level one below the vehicle's LevelIndex; for example, 3
                // becomes 2.
                levelIndex = vo.LevelIndex - 1;
                sendCallAction = vo.VehicleType == VehicleType.RV || vo.VehicleType == VehicleType.FACTION;
            }

            // The wallet is not applied yet: this waits for the server answer, whose callback
            // carries the request forward.
            if (sendCallAction)
            {
                ShowPopupBusy();

                // An RV call is built only for an owned vehicle; a FACTION call is built for
                // either a vehicle for sale or an owned vehicle.
                if (vo != null && vo.VehicleType == VehicleType.RV)
                {
                    _cai = _callsMaker.AddCallAction(
                               playerActionsUtility.BuildSetRVLevel(levelIndex, nextLevelIndex, upgradeEndTimestamp),
                               this);
                }
                else if ((vs != null && vs.VehicleType == VehicleType.FACTION)
                         || (vo != null && vo.VehicleType == VehicleType.FACTION))
                {
                    _cai = _callsMaker.AddCallAction(
                               playerActionsUtility.BuildSetFactionVehicleLevel(levelIndex, nextLevelIndex, upgradeEndTimestamp),
                               this);
                }
            }
            else
            {
                // Vehicles that are neither RV nor FACTION finish at once, with no server round
                // trip.
                _onCallSuccess();
            }
        }
        #endregion

        #region ICallActionHandler implementation
        /// <summary>
        /// An answer belongs to this command only when a call is pending and its action_id matches
        /// the answer's.
        /// </summary>
        bool _isCallAnswerForMe(CallActionOut answer)
        {
            if (_cai == null)
                return false;

            if (answer == null)
                return false;

            if (answer.action_id != _cai.action_id)
                return false;

            return true;
        }

        public void OnCallActionError(CallActionOut result)
        {
            if (!_isCallAnswerForMe(result))
                return;

            // The popup is hidden before the pending request is checked, so it closes even when
            // there is no request left to report.
            HidePopupBusy();
            if (_evt == null || _evt.InGamePurchasable == null)
            {
                _release();
                return;
            }

            IPurchasable purchasable = _evt.InGamePurchasable;
            IPurchaseListener listener = _evt.InGamePurchaseListener;

            // State is cleared before the listener is called, so a listener that starts a new
            // purchase is not refused by the in-flight check.
            _release();
            if (listener != null)
                listener.OnPurchaseResult(purchasable, TransactionResult.ERROR_CANT_REACH_SERVER);
        }

        public void OnCallActionResult(CallActionOut result)
        {
            if (!_isCallAnswerForMe(result))
                return;

            HidePopupBusy();
            // _cai is cleared on every matching answer, before the result payload is examined.
            _cai = null;
            if ((result.action_type == ActionType.SET_RV_LEVEL && result.set_rv_level == null) //result is null
                    || (result.action_type == ActionType.SET_FACTION_VEHICLE && result.set_faction_vehicle == null))
            {
                OnCallActionError(result);
                return;
            }

            _onCallSuccess();
        }
        #endregion

        /// <summary>
        /// Dependencies are dropped and any pending request is forgotten without telling its
        /// listener.
        /// </summary>
        public override void Dispose()
        {
            _callsMaker  = null;
            _shopManager = null;
            _dateProvider = null;
            _frontDispatcher = null;
            _hqProvider = null;
            _troopProvider = null;

            _release();
            base.Dispose();
        }

        /// <summary>
        /// Clears only the request state; the busy popup is handled separately by HidePopupBusy.
        /// </summary>
        private void _release()
        {
            //Reset stored value for a new
            _evt  = null;
            _cai = null;
        }
    }
}
