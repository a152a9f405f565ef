/*
 * Runs building purchases (build, upgrade, move, accelerate, cancel upgrade) in two stages: the
 * shop settles the price, then the new building state is sent to the backoffice. HandleEvent
 * validates the event, stores it and starts the shop purchase against a cloned wallet with this
 * object as listener. The shop answers in OnPurchaseResult, which turns the purchase type into a
 * set-building-level call action. The call answer arrives in OnCallActionResult or
 * OnCallActionError, matched by action ID; on success the cloned wallet is applied, analytics are
 * logged and the caller's listener is told. Only one purchase can be in flight, tracked in _evt
 * and _cai and cleared by _release.
 */
using System;
using UnityEngine;

using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;

using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;

namespace SOLDERA.Map
{
    public class CmdBuildingBuyAction : BasicController, ICallActionHandler, Shop.IPurchaseListener
    {
        private ICallsMaker _callsMaker;
        private Shop.IShopManager _shopManager;
        private IDateProvider _dateProvider;
        private IEventDispatcher _frontDispatcher;


        public CmdBuildingBuyAction(ICallsMaker callsMaker,
                                    IMapLogicManager mapManager,
                                    Shop.IShopManager shopManager,
                                    IDateProvider dateProvider,
                                    IEventDispatcher frontDispatcher)
        {
            _callsMaker = callsMaker;
            _shopManager = shopManager;
            _dateProvider = dateProvider;
            _frontDispatcher = frontDispatcher;
        }



        /// <summary>
        /// _evt marks a purchase from HandleEvent until release; _cai marks the backoffice call
        /// from sending it until its answer arrives. While either is set, new purchases are
        /// refused.
        /// </summary>
        private CallActionIn _cai;
        private BuildingActionPurchaseEvent _evt;
        private SOLDERA.UI.PopupBusy popupBusy;
        private Shop.Transaction _purchasedPrice;
        /// <summary>
        /// A single analytics event object is reused; its EventData is overwritten before each
        /// dispatch.
        /// </summary>
        private Analytics.AnalyticsEvent _evtAnalytics = new global::Analytics.AnalyticsEvent();

        private void ShowPopupBusy()
        {
            // Hiding first means at most one busy popup is referenced at a time, so HidePopupBusy
            // can always close the one shown.
            HidePopupBusy();
            popupBusy = SOLDERA.UI.PopupManager.GetInstance().CreatePopupBusy();
        }

        private void HidePopupBusy()
        {
            if (popupBusy != null)
            {
                popupBusy.Hide();
                popupBusy = null;
            }
        }


        override public void HandleEvent(string eventType, IEventData data)
        {
            if (data == null || !(data is BuildingActionPurchaseEvent))
                return;

            BuildingActionPurchaseEvent evt = (BuildingActionPurchaseEvent)data;

            if (evt.InGamePurchasable == null ||
                (evt.PurchaseType != MapPurchaseType.AccelerationBuilding &&
                 evt.PurchaseType != MapPurchaseType.BuildBuilding &&
                 evt.PurchaseType != MapPurchaseType.MoveBuilding &&
                 evt.PurchaseType != MapPurchaseType.UpgradeBuilding &&
                 evt.PurchaseType != MapPurchaseType.CancelBuildingUpgrade))
            {
                if (evt.InGamePurchaseListener != null)
                {
                    evt.InGamePurchaseListener.OnPurchaseResult(evt.InGamePurchasable, Shop.TransactionResult.ERROR_NOTHING_TO_PURCHASE);
                }
                return;
            }

            // A second purchase while one is pending is rejected with ERROR_GENERIC rather than
            // queued.
            if (_evt != null || _cai != null)
            {
                if (evt.InGamePurchaseListener != null)
                {
                    evt.InGamePurchaseListener.OnPurchaseResult(evt.InGamePurchasable, Shop.TransactionResult.ERROR_GENERIC);
                }
                return;
            }


            _evt = evt;
            // The shop transaction runs against a clone of the wallet. The clone is applied only
            // in _onCallSuccess, after the backoffice confirms, so every failure path leaves the
            // real wallet untouched.
            _evt.TemporaryWallet = _shopManager.MutableWallet.Clone();
            // The price is copied before the purchase starts so the acceleration analytics can
            // still report it after the event is released.
            _purchasedPrice = (_evt.InGamePurchasable == null || _evt.InGamePurchasable.Price == null) ? null : _evt.InGamePurchasable.Price.Clone();
            _shopManager.StartInGamePurchase(_evt.InGamePurchasable, this, _evt.TemporaryWallet);
        }


        private void _onCallSuccess()
        {
            if (_evt == null || _evt.InGamePurchasable == null)
            {
                _release();
                return;
            }

            Shop.IPurchasable purchased = _evt.InGamePurchasable;
            Shop.IPurchaseListener listener = _evt.InGamePurchaseListener;
            MapPurchaseType  purchaseType = _evt.PurchaseType;
            Shop.Wallet wallet = _evt.TemporaryWallet as Shop.Wallet;
            Shop.Transaction purchasedPrice = _purchasedPrice;

            // State is read into locals first because _release clears the fields; releasing before
            // notifying also lets the listener start a new purchase without being refused as a
            // duplicate.
            _release();


            _shopManager.ApplyWallet(wallet);

            _evtAnalytics.SenderType = Analytics.AnalyticsSenderType.SOLDERA;

            if (purchaseType == MapPurchaseType.BuildBuilding || purchaseType == MapPurchaseType.UpgradeBuilding)
            {
                Analytics.AnalyticsEventDataSOLDERA eventDataSOLDERA = Analytics.AnalyticsEventDataSOLDERA.Create(Com.NordeVo.Calls.Dto.AnalyticsEventType.BUILDING_BUILD_COMPLETE);
                _evtAnalytics.EventData = eventDataSOLDERA;
                _frontDispatcher.DispatchEvent(Analytics.AnalyticsEvent.LOG_EVENT, _evtAnalytics);
            }

            if (purchaseType == MapPurchaseType.AccelerationBuilding)
            {
                Analytics.AnalyticsEventDataSOLDERA eventDataSOLDERA = Analytics.AnalyticsEventDataSOLDERA.Create(AnalyticsEventType.ACCELERATION_BUILDING_LEVEL_COMPLETE);
                eventDataSOLDERA.AddParameter(Analytics.AnalyticsEventParamNameSOLDERA.AccelerationType.ToString(), Analytics.AnalyticsEventParamValSOLDERA.BuildingUpgradeOrConstruction.ToString());

                if (purchasedPrice != null)
                {
                    // The price value is logged as a magnitude through Math.Abs, so the sign
                    // stored in the transaction does not matter.
                    eventDataSOLDERA.AddParameter(Analytics.AnalyticsEventParamNameSOLDERA.SC.ToString(), Math.Abs(purchasedPrice.GetUniqueItemValue()));
                }

                _evtAnalytics.EventData = eventDataSOLDERA;
                _frontDispatcher.DispatchEvent(Analytics.AnalyticsEvent.LOG_EVENT, _evtAnalytics);
            }

            if (listener != null)
            {
                listener.OnPurchaseResult(purchased, Shop.TransactionResult.SUCCESS);
            }
        }


        public void OnPurchaseResult(Shop.IPurchasable purchased, Shop.TransactionResult state, Shop.IPurchasable needsToBeAccelerated = null)
        {
            // With no pending event there is nothing to match, so the result is dropped after
            // clearing any leftover state.
            if (_evt == null)
                _release();

            else if (purchased != _evt.InGamePurchasable || !(_evt.InGamePurchasable is Building) || _evt.TerritoryId < 0)
            {
                if (_evt.InGamePurchaseListener != null)
                {
                    _evt.InGamePurchaseListener.OnPurchaseResult(_evt.InGamePurchasable, Shop.TransactionResult.ERROR_GENERIC);
                }
                _release();
                return;
            }
            else if (state != Shop.TransactionResult.SUCCESS)
            {
                // Shop failures are passed through unchanged, including any item the shop says
                // must be accelerated first.
                if (_evt.InGamePurchaseListener != null)
                {
                    _evt.InGamePurchaseListener.OnPurchaseResult(_evt.InGamePurchasable, state, needsToBeAccelerated);
                }
                _release();
            }

            else
            {
                // result : success
                // now request building update on backoffice
                Building building = (Building)_evt.InGamePurchasable;
                // -1 means "not set" for level, next level and countdown in the call built below;
                // each branch fills in only what applies.
                int level = -1, nextLevel = -1;
                long countDown = -1;

                Com.NordeVo.Calls.CD2.CallActionsUtility cau = CallActionsUtility.Instance;

                if (_evt.PurchaseType == MapPurchaseType.MoveBuilding)
                {
                    long territoryIdTarget = _evt.TerritoryIdTarget;
                    if (territoryIdTarget < 0)
                    {
                        if (_evt.InGamePurchaseListener != null)
                        {
                            _evt.InGamePurchaseListener.OnPurchaseResult(_evt.InGamePurchasable, Shop.TransactionResult.ERROR_GENERIC);
                        }
                        _release();
                        return;
                    }

                    long territoryId = _evt.TerritoryId;
                    var buildingOwned = (BuildingOwned)building;
                    level = buildingOwned.LevelIndex;

                    // An upgrading building's LevelIndex is the level being reached, so the
                    // finished level is one lower. Example: upgrading to level 3 sends level 2,
                    // next level 3, and the countdown end time as a UTC timestamp.
                    if (buildingOwned.IsUpgrading)
                    {
                        nextLevel = level;
                        level--;
                        countDown = DateUtils.GetTimestampUTC(buildingOwned.Countdown.GetEndDateTime());
                    }

                    // A move is a single call action with several parts: the target territory gets
                    // the building's levels, and the source territory is cleared with -1 values on
                    // the same action.
                    _cai = _callsMaker.AddCallAction(cau.BuildSetBuildingLevel(territoryIdTarget, level, nextLevel, countDown), this);
                    cau.BuildSetBuildingLevel(territoryId, -1, -1, -1, _cai);

                    if (buildingOwned.Territory != null && buildingOwned.Territory.Army != null)
                    {
                        var army = buildingOwned.Territory.Army;
                        // Any army stationed with the building moves too: the target gets it and
                        // the source is set to no troops, on the same call action.
                        cau.BuildSetBuildingTroops(territoryIdTarget, (Troops.TroopArmy)army, _cai);
                        cau.BuildSetBuildingTroops(territoryId, null, _cai);
                    }
                }

                else if (_evt.PurchaseType == MapPurchaseType.BuildBuilding)
                {
                    BuildingForSale buildingForSale = (BuildingForSale)building;
                    if (buildingForSale.LevelPrice.HasTimeConstraint)
                    {
                        // Timed builds start at no level with level 0 pending; the countdown is
                        // now plus the duration in milliseconds. Example: 60 seconds gives now +
                        // 60000. Untimed builds go straight to level 0.
                        countDown = _dateProvider.SafeNowTimestampUTC + Convert.ToInt64(buildingForSale.LevelPrice.TimeInSeconds * 1000);
                        nextLevel = 0;
                    }
                    else
                    {
                        level = 0;
                    }


                    ShowPopupBusy();
                    _cai = _callsMaker.AddCallAction(cau.BuildSetBuildingLevel(_evt.TerritoryId, level, nextLevel, countDown), this);
                }
                else if (_evt.PurchaseType == MapPurchaseType.UpgradeBuilding)
                {
                    BuildingOwned buildingOwned = (BuildingOwned)building;
                    // A timed upgrade keeps the current level and sets the next one with a
                    // countdown; an untimed one jumps straight to the next level index.
                    if (buildingOwned.NextLevel.LevelPrice.HasTimeConstraint)
                    {
                        countDown = _dateProvider.SafeNowTimestampUTC + Convert.ToInt64(buildingOwned.NextLevel.LevelPrice.TimeInSeconds * 1000);
                        nextLevel = buildingOwned.NextLevel.LevelIndex; // +1
                        level = buildingOwned.LevelIndex;
                    }
                    else
                    {
                        level = buildingOwned.NextLevel.LevelIndex; // +1
                    }

                    ShowPopupBusy();
                    _cai = _callsMaker.AddCallAction(cau.BuildSetBuildingLevel(_evt.TerritoryId, level, nextLevel, countDown), this);
                }

                else if (_evt.PurchaseType == MapPurchaseType.AccelerationBuilding)
                {
                    BuildingOwned buildingOwned = (BuildingOwned)building;
                    // Acceleration and cancellation only make sense during an upgrade; otherwise
                    // the caller gets ERROR_NOTHING_TO_PURCHASE.
                    if (!buildingOwned.IsUpgrading)
                    {
                        if (_evt.InGamePurchaseListener != null)
                        {
                            _evt.InGamePurchaseListener.OnPurchaseResult(_evt.InGamePurchasable, Shop.TransactionResult.ERROR_NOTHING_TO_PURCHASE);
                        }
                        _release();
                        return;
                    }

                    // Acceleration sends the in-progress level as the current level, with no next
                    // level and no countdown.
                    level = buildingOwned.LevelIndex;

                    ShowPopupBusy();
                    _cai = _callsMaker.AddCallAction(cau.BuildSetBuildingLevel(_evt.TerritoryId, level, nextLevel, countDown), this);
                }

                else if (_evt.PurchaseType == MapPurchaseType.CancelBuildingUpgrade)
                {
                    BuildingOwned buildingOwned = (BuildingOwned)building;
                    if (!buildingOwned.IsUpgrading)
                    {
                        if (_evt.InGamePurchaseListener != null)
                        {
                            _evt.InGamePurchaseListener.OnPurchaseResult(_evt.InGamePurchasable, Shop.TransactionResult.ERROR_NOTHING_TO_PURCHASE);
                        }
                        _release();
                        return;
                    }

                    // Cancelling goes back to the finished level, one below the in-progress
                    // LevelIndex, with no next level.
                    level = buildingOwned.LevelIndex - 1;

                    ShowPopupBusy();
                    _cai = _callsMaker.AddCallAction(cau.BuildSetBuildingLevel(_evt.TerritoryId, level, nextLevel, countDown), this);
                }
            }
        }






        /// <summary>
        /// An answer is ours only while a call is pending and its action_id matches that call's.
        /// </summary>
        private bool _isCallAnswerForMe(CallActionOut answer)
        {
            if (_cai == null)
                return false;
            if (answer == null)
                return false;
            if (answer.action_id != _cai.action_id)
                return false;
            return true;
        }




        //HYPO: there is only one opened call at a time
        public void OnCallActionError(CallActionOut result)
        {
            if (!_isCallAnswerForMe(result))
                return;

            HidePopupBusy();

            if (_evt == null || _evt.InGamePurchasable == null)
            {
                _release();
                return;
            }

            Shop.IPurchasable purchased = _evt.InGamePurchasable;
            Shop.IPurchaseListener listener = _evt.InGamePurchaseListener;

            // Listener state is captured before release, as in _onCallSuccess; a failed backoffice
            // call is reported as ERROR_CANT_REACH_SERVER.
            _release();

            if (listener != null)
            {
                listener.OnPurchaseResult(purchased, Shop.TransactionResult.ERROR_CANT_REACH_SERVER);
            }
        }


        //HYPO: there is only one opened call at a time
        public void OnCallActionResult(CallActionOut result)
        {
            if (!_isCallAnswerForMe(result))
                return;

            HidePopupBusy();
            // The call is marked answered before the result is inspected, so a duplicate answer
            // with the same ID is ignored.
            _cai = null;

            CAOSetBuildingLevel callResult = result.set_building_level;

            if (callResult == null)
            {
                OnCallActionError(result);
                return;
            }


            _onCallSuccess();
        }


        override public void Dispose()
        {
            _callsMaker = null;
            _shopManager = null;
            _dateProvider = null;
            _frontDispatcher = null;
            // Clears any purchase still in flight; its listener is not notified.
            _release();
            base.Dispose();
        }

        private void _release()
        {
            _evt = null;
            _cai = null;
            _purchasedPrice = null;
        }
    }
}
