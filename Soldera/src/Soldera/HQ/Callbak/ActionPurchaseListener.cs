/*
 * Handles the outcome of a shop transaction started from the map or troop screens, and turns each
 * result into UI follow-ups. On success it runs the follow-up for the configured Action and hides
 * the attached popup. On acceleration, new-vehicle or release errors it opens question or
 * accelerate popups, whose button handlers later dispatch shop and map events or may offer the
 * starter pack. After every result it calls OnResult, reports to the running tutorial, then clears
 * the popup, tutorial step, action and callback. A caller must therefore set these again before
 * each purchase. Services are resolved lazily from Plugin.Instance and cached in the
 * double-underscore fields, which can also be set directly.
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;
using Com.NordeVo.Localization;
using SOLDERA.Map;
using Territory = SOLDERA.Map.Territory;
using SOLDERA.Map.Managers;
using SOLDERA.Map.UI;
using SOLDERA.Sound;
using SOLDERA.Tutorial;
using TutorialId = SOLDERA.Tutorial.TutorialId;
using SOLDERA.UI;
using Faction;
using Shop;
using UnityEngine;

namespace SOLDERA.HQ.Callbak {
    public class ActionPurchaseListener : IPurchaseListener
    {
        /// <summary>
        /// Selects the follow-up OnPurchaseResult runs on success and which vehicle the error
        /// messages name.
        /// </summary>
        public enum Action
        {
            None,
            SendScout,
            SendTroops,
            UpgradeTroop
        }
        private ActionPurchaseListener.Action action = ActionPurchaseListener.Action.None;
        private Popup popup;
        /// <summary>
        /// Captured by UseCurrentTutorial and passed back to the tutorial panel after the result;
        /// both are cleared after each result.
        /// </summary>
        private TutorialId? tutorialId;
        private TutorialsLinearStepType? tutorialStep;
        public ActionPurchaseListener.ResultCallback OnResult;
        /// <summary>
        /// Set by CreatePopupVehicleNeedRelease only for SendScout. It is not reset in
        /// OnPurchaseResult, so the value survives until the No or Yes handler of that popup reads
        /// it.
        /// </summary>
        private bool needDisplay = false;
        public ITutorialManager __tutoProvider = null;
        public ActionPurchaseListener()
        {
        }
        public ActionPurchaseListener(SOLDERA.UI.Popup popup)
        {
            this.popup = popup;
        }
        public SOLDERA.UI.Popup GetPopup()
        {
            return this.popup;
        }
        public void SetPopup(SOLDERA.UI.Popup popup)
        {
            this.popup = popup;
        }
        /// <summary>
        /// Snapshots the running linear tutorial and its current step. Both stay null when no
        /// tutorial is running or it has no current step. If no tutorial manager exists, the
        /// earlier snapshot is left unchanged.
        /// </summary>
        public void UseCurrentTutorial()
        {
            ITutorialManager tutorialManager = TutorialPanel.GetTutorialManager();
            if (tutorialManager == null)
            {
                return;
            }
            this.tutorialId = null;
            this.tutorialStep = null;
            ITutorialLinearProvider runningTutorial = tutorialManager.RunningTutorial;
            if (runningTutorial != null && runningTutorial.LinearCurrentStep != null)
            {
                this.tutorialId = new TutorialId?(runningTutorial.TutorialId);
                this.tutorialStep = new TutorialsLinearStepType?(runningTutorial.LinearCurrentStep.Type);
            }
        }
        public ActionPurchaseListener.Action GetAction()
        {
            return this.action;
        }
        public void SetAction(ActionPurchaseListener.Action action)
        {
            this.action = action;
        }
        private ITutorialManager _tutoProvider
        {
            get
            {
                if (this.__tutoProvider != null)
                {
                    return this.__tutoProvider;
                }
                // Resolved on first use and cached. A null result is not cached, so the lookup
                // runs again on the next access.
                return this.__tutoProvider = Plugin.Instance.GetGameActor<ITutorialManager>();
            }
        }
        private Shop.IShopManager __shopManager = null;
        private Shop.IShopManager _shopManager
        {
            get
            {
                if (this.__shopManager != null)
                {
                    return this.__shopManager;
                }
                return this.__shopManager = Plugin.Instance.GetGameActor<Shop.IShopManager>();
            }
        }
        public IDateProvider __dateProvider = null;
        private IDateProvider _dateProvider
        {
            get
            {
                if (this.__dateProvider != null)
                {
                    return this.__dateProvider;
                }
                return this.__dateProvider = Plugin.Instance.GetGameActor<IDateProvider>();
            }
        }
        public IMapLogicProvider __mapLogicProvider = null;
        private IMapLogicProvider _mapLogicProvider
        {
            get
            {
                if (this.__mapLogicProvider != null)
                {
                    return this.__mapLogicProvider;
                }
                return this.__mapLogicProvider = Plugin.Instance.GetGameActor<IMapLogicProvider>();
            }
        }
        public virtual void OnPurchaseResult(IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated = null)
        {
            if (state == TransactionResult.SUCCESS)
            {
                // Any open troop upgrade popup is closed on every successful purchase, whatever
                // the action.
                PopupTroopsUpgrade popupTroopsUpgrade = UnityEngine.Object.FindObjectOfType(typeof(PopupTroopsUpgrade)) as PopupTroopsUpgrade;
                if (popupTroopsUpgrade != null)
                {
                    popupTroopsUpgrade.Hide();
                }
                if (this.GetAction() == ActionPurchaseListener.Action.SendScout)
                {
                    MapUI component = MapManagerProvider.MapUIManagers.GetComponent<SOLDERA.Map.UI.MapUI>();
                    component.HideFloatingUI();
                    SoundFxManager.Instance.PlaySound(SOLDERA.Sound.SoundIds.ANIM_MOVE_VEHICLE_SCOUT);
                    // For SendScout the purchased item must be a Territory or null; any other type
                    // makes this cast throw.
                    ITerritory territory = (Territory)(object)purchased;
                    if (territory != null && territory.VehicleComing != null && territory.Countdown != null && territory.VehicleComing.Vehicle.Type == global::HQ.VehicleType.SCOUT)
                    {
                        double totalSeconds = territory.Countdown.GetTimeSpanToEnd().TotalSeconds;
                        // The starter pack is offered only when all of these hold: a pack exists,
                        // the linear tutorial is complete, this is not the first session, more
                        // than an hour has passed since the pack was last shown, the pack is
                        // available, and the scout trip has over 120 seconds left. A last view at
                        // 10:00 with the clock at 10:59 shows nothing.
                        if (this._shopManager.StarterPack != null && this._tutoProvider.LinearIsComplete && Plugin.Instance.SessionsCount > 1 && DateUtils.DateUTCFromTimestamp(this._shopManager.LastStarterPackViewApparition).AddHours(1.0) < this._dateProvider.SafeNowUTC && this._shopManager.IsStarterPackAvailable && totalSeconds > 120)
                        {
                            PopupStarterPack popupStarterPack = PopupManager.GetInstance().CreatePopupStarterPack();
                            popupStarterPack.OnBuy = new PopupStarterPack.CollectCallback(this.OnTouchBuyStarterPack);
                            // Records the showing so the one-hour spacing check starts again.
                            this._shopManager.NotifyStarterPackViewHasAppeared();
                        }
                    }
                }
                else if (this.GetAction() == ActionPurchaseListener.Action.SendTroops)
                {
                    SceneManager.GetInstance().LoadScene(SceneType.SceneTypeTroops, false);
                }
                else if (this.GetAction() == ActionPurchaseListener.Action.UpgradeTroop)
                {
                    SoundFxManager.Instance.PlaySound(SOLDERA.Sound.SoundIds.ANIM_UPGRADE_TROOP);
                }
                if (this.GetPopup() != null)
                {
                    this.GetPopup().Hide();
                }
            }
            else if (state == TransactionResult.ERROR_NEED_ACCELERATION)
            {
                // A non-territory item gets the generic accelerate popup, while a territory gets
                // the vehicle-release question. A null item shows nothing.
                object obj = needsToBeAccelerated as ITerritory;
                if (obj == null)
                {
                    if (needsToBeAccelerated != null)
                    {
                        string title = this._localizer.GetLocalizedText("POPUP_PURCHASABLE_UNDER_CONSTRUCTION_TITLE", "Accelerate");
                        string purchasableName = needsToBeAccelerated.PurchasableName;
                        string text = this._localizer.GetLocalizedText("POPUP_PURCHASABLE_UNDER_CONSTRUCTION_MESSAGE", new string[]
						{
							purchasableName
						}, "{0} is under construction.");
                        PopupAccelerate popupAccelerate = PopupManager.GetInstance().CreatePopupAccelerate(title, text, needsToBeAccelerated);
                        // The accelerate popup keeps the item as its data; OnTouchAccelerateOk
                        // reads it back.
                        popupAccelerate.OnOk = new PopupAccelerate.OkCallback(this.OnTouchAccelerateOk);
                    }
                }
                else
                {
                    this.CreatePopupVehicleNeedRelease(needsToBeAccelerated);
                }
            }
            else if (state == TransactionResult.ERROR_NEED_NEW)
            {
                string localizedText = this._localizer.GetLocalizedText("TITLE_SORRY", "Sorry");
                // Stays null for actions other than SendScout and SendTroops, so the question is
                // then shown without a message.
                string messageText = null;
                if (this.GetAction() == ActionPurchaseListener.Action.SendScout)
                {
                    global::HQ.IVehicleForSale vechicleForSale = this._hqShopProvider.GetVechicleForSale(global::HQ.VehicleType.SCOUT);
                    messageText = this._localizer.GetLocalizedText("POPUP_SCOUT_NEED_VEHICLE", new string[]
					{
						vechicleForSale.PurchasableName
					}, "You need a {0}.");
                }
                else if (this.GetAction() == ActionPurchaseListener.Action.SendTroops)
                {
                    global::HQ.IVehicleForSale vechicleForSale2 = this._hqShopProvider.GetVechicleForSale(global::HQ.VehicleType.TROOPS_TRANSPORT);
                    messageText = this._localizer.GetLocalizedText("POPUP_TRANSPORT_NEED_VEHICLE", new string[]
					{
						vechicleForSale2.PurchasableName
					}, "You need a {0}.");
                }
                string textNo = this._localizer.GetLocalizedText("BUTTON_NO", "NO");
                string textYes = this._localizer.GetLocalizedText("BUTTON_YES", "YES");
                PopupQuestion popupQuestion = PopupManager.GetInstance().CreatePopupQuestion(localizedText, messageText, textNo, textYes);
                popupQuestion.OnNo = new PopupQuestion.NoCallback(this.OnTouchQuestionGoToHQNo);
                popupQuestion.OnYes = new PopupQuestion.YesCallback(this.OnTouchQuestionGoToHQYes);
            }
            else if (state == TransactionResult.ERROR_NEED_RELEASE)
            {
                this.CreatePopupVehicleNeedRelease(needsToBeAccelerated);
            }
            // Invoked before the reset below, so the callback still sees this listener's
            // configured state.
            if (this.OnResult != null)
            {
                this.OnResult(state, purchased, needsToBeAccelerated);
            }
            if (TutorialPanel.IsTutorial())
            {
                TutorialPanel instance = TutorialPanel.GetInstance();
                if (instance != null)
                {
                    // Reports whether the transaction succeeded against the tutorial step captured
                    // by UseCurrentTutorial, which may be null.
                    instance.ActionCallback(this.tutorialId, this.tutorialStep, state == TransactionResult.SUCCESS);
                }
            }
            // Per-purchase state is cleared after every result, so a reused listener has to be
            // configured again.
            this.SetPopup(null);
            this.tutorialId = null;
            this.tutorialStep = null;
            this.SetAction(ActionPurchaseListener.Action.None);
            this.OnResult = null;
        }
        private void CreatePopupErrorOccured()
        {
            string title = this._localizer.GetLocalizedText("TITLE_SORRY", "Sorry");
            string message = this._localizer.GetLocalizedText("ERROR_OCCURED", "Error occured.");
            PopupManager.GetInstance().CreatePopupMessage(title, message);
        }
        /// <summary>
        /// Makes the accelerate popup this listener's popup, so a later successful acceleration
        /// result hides it. The listener registers itself to receive that acceleration result.
        /// </summary>
        private void OnTouchAccelerateOk(SOLDERA.UI.Popup popup)
        {
            this.SetPopup(popup);
            // The single shopAccelerateEvent instance is overwritten and re-dispatched each time.
            this.shopAccelerateEvent.ToBeAccelerated = (IPurchasable)popup.GetData();
            this.shopAccelerateEvent.AccelerationPurchaseListener = this;
            // If the plugin is not ready, nothing is dispatched and the popup stays as it is.
            if (this._plugin.IsReady)
            {
                this._frontDispatcher.DispatchEvent("EVT_SHOP_CTRL_ACCELERATE_RUNNING_PURCHASABLE", this.shopAccelerateEvent);
            }
        }
        private void OnTouchQuestionGoToHQNo(SOLDERA.UI.Popup popup)
        {
            popup.Hide();
        }
        private void OnTouchQuestionGoToHQYes(SOLDERA.UI.Popup popup)
        {
            // The vehicle category is set before LoadScene, so it is in place when the HQ scene
            // load starts.
            SceneManager.GetInstance().SetData(global::HQ.VehicleCategType.UTILITY);
            SceneManager.GetInstance().LoadScene(SceneType.SceneTypeHQ, false);
        }
        /// <summary>
        /// Asks whether the user wants to go to the territory using the busy vehicle. The
        /// purchasable is stored as popup data for the Yes handler.
        /// </summary>
        private void CreatePopupVehicleNeedRelease(IPurchasable purchasable)
        {
            string localizedText = this._localizer.GetLocalizedText("TITLE_SORRY", "Sorry");
            string messageText = null;
            this.needDisplay = false;
            if (this.GetAction() == ActionPurchaseListener.Action.SendScout)
            {
                global::HQ.IVehicleForSale vechicleForSale = this._hqShopProvider.GetVechicleForSale(global::HQ.VehicleType.SCOUT);
                messageText = this._localizer.GetLocalizedText("POPUP_SCOUT_RELEASE_VEHICLE", new string[]
				{
					vechicleForSale.PurchasableName
				}, "All your {0} are already in use. Finish at least one scout to scout again.");
                this.needDisplay = true;
            }
            else if (this.GetAction() == ActionPurchaseListener.Action.SendTroops)
            {
                global::HQ.IVehicleForSale vechicleForSale2 = this._hqShopProvider.GetVechicleForSale(global::HQ.VehicleType.TROOPS_TRANSPORT);
                messageText = this._localizer.GetLocalizedText("POPUP_TRANSPORT_RELEASE_VEHICLE", new string[]
				{
					vechicleForSale2.PurchasableName
				}, "Your {0} is already in use. Finish at least one attack to attack again.");
            }
            string textNo = this._localizer.GetLocalizedText("BUTTON_NO", "NO");
            string textYes = this._localizer.GetLocalizedText("BUTTON_YES", "YES");
            PopupQuestion popupQuestion = PopupManager.GetInstance().CreatePopupQuestion(localizedText, messageText, textNo, textYes);
            // The Yes handler casts this data to ITerritory. A non-territory item, possible
            // through the ERROR_NEED_RELEASE path, makes that cast throw.
            popupQuestion.SetData(purchasable);
            popupQuestion.OnNo = new PopupQuestion.NoCallback(this.OnTouchQuestionAccelerateVehicleNo);
            popupQuestion.OnYes = new PopupQuestion.YesCallback(this.OnTouchQuestionAccelerateVehicleYes);
        }
        private void OnTouchQuestionAccelerateVehicleNo(SOLDERA.UI.Popup popup)
        {
            popup.Hide();
            // This is the same starter pack check as in OnPurchaseResult, without the 120-second
            // trip condition.
            if (this._shopManager.StarterPack != null && this._tutoProvider.LinearIsComplete && this._plugin.SessionsCount > 1 && DateUtils.DateUTCFromTimestamp(this._shopManager.LastStarterPackViewApparition).AddHours(1.0) < this._dateProvider.SafeNowUTC && this._shopManager.IsStarterPackAvailable)
            {
                IEnumerator<IVehicleComing> allVehiclesComing = this._mapLogicProvider.AllVehiclesComing;
                int num = 0;
                // The check runs only after a SendScout release popup and only when the map
                // provides a vehicle enumerator.
                if (allVehiclesComing != null && this.needDisplay)
                {
                    // Counts scout entries, then subtracts those still travelling. A result of 0
                    // means no scout is back yet. For example, 3 scouts with 3 travelling gives 0
                    // and shows the pack; with 2 travelling it gives 1 and shows nothing.
                    while (allVehiclesComing.MoveNext())
                    {
                        if (allVehiclesComing.Current.Vehicle.Type == global::HQ.VehicleType.SCOUT)
                        {
                            num++;
                        }
                    }
                    // The same enumerator is walked twice, so it must support Reset.
                    allVehiclesComing.Reset();
                    while (allVehiclesComing.MoveNext())
                    {
                        if (allVehiclesComing.Current.Vehicle.Type == global::HQ.VehicleType.SCOUT && allVehiclesComing.Current.Vehicle.IsTravelling)
                        {
                            num--;
                        }
                    }
                    if (num == 0)
                    {
                        PopupStarterPack popupStarterPack = PopupManager.GetInstance().CreatePopupStarterPack();
                        popupStarterPack.OnBuy = new PopupStarterPack.CollectCallback(this.OnTouchBuyStarterPack);
                        this._shopManager.NotifyStarterPackViewHasAppeared();
                    }
                }
            }
        }
        private void OnTouchQuestionAccelerateVehicleYes(SOLDERA.UI.Popup popup)
        {
            popup.Hide();
            // A null data value skips selection but still runs the starter pack check.
            ITerritory territory = (ITerritory)popup.GetData();
            if (territory != null)
            {
                // The shared mapEvent is refilled with the territory and its id before each
                // dispatch.
                this.mapEvent.Territory = territory;
                this.mapEvent.TerritoryID = territory.TerritoryId;
                this._frontDispatcher.DispatchEvent("EVT_MAP_CTRL_SELECT_TERRITORY", this.mapEvent);
            }
            // This is the same check and scout count as in OnTouchQuestionAccelerateVehicleNo.
            if (this._shopManager.StarterPack != null && this._tutoProvider.LinearIsComplete && this._plugin.SessionsCount > 1 && DateUtils.DateUTCFromTimestamp(this._shopManager.LastStarterPackViewApparition).AddHours(1.0) < this._dateProvider.SafeNowUTC && this._shopManager.IsStarterPackAvailable)
            {
                IEnumerator<IVehicleComing> allVehiclesComing = this._mapLogicProvider.AllVehiclesComing;
                int num = 0;
                if (allVehiclesComing != null && this.needDisplay)
                {
                    while (allVehiclesComing.MoveNext())
                    {
                        if (allVehiclesComing.Current.Vehicle.Type == global::HQ.VehicleType.SCOUT)
                        {
                            num++;
                        }
                    }
                    allVehiclesComing.Reset();
                    while (allVehiclesComing.MoveNext())
                    {
                        if (allVehiclesComing.Current.Vehicle.Type == global::HQ.VehicleType.SCOUT && allVehiclesComing.Current.Vehicle.IsTravelling)
                        {
                            num--;
                        }
                    }
                    if (num == 0)
                    {
                        PopupStarterPack popupStarterPack = PopupManager.GetInstance().CreatePopupStarterPack();
                        popupStarterPack.OnBuy = new PopupStarterPack.CollectCallback(this.OnTouchBuyStarterPack);
                        this._shopManager.NotifyStarterPackViewHasAppeared();
                    }
                }
            }
        }
        /// <summary>
        /// The purchase is dispatched without event data; the popup argument is not used.
        /// </summary>
        private void OnTouchBuyStarterPack(SOLDERA.UI.Popup popup)
        {
            this._frontDispatcher.DispatchEvent("EVT_CTR_SHOP_BUY_STARTER_PACK");
        }
        private Plugin __plugin = null;
        private Plugin _plugin
        {
            get
            {
                if (null != this.__plugin)
                {
                    return this.__plugin;
                }
                return this.__plugin = Plugin.Instance;
            }
        }
        private Com.NordeVo.Core.Event.IEventDispatcher __frontDispatcher = null;
        private Com.NordeVo.Core.Event.IEventDispatcher _frontDispatcher
        {
            get
            {
                if (this.__frontDispatcher != null)
                {
                    return this.__frontDispatcher;
                }
                return this.__frontDispatcher = this._plugin.FrontDispatcher;
            }
        }
        private ILocalizer __localizer = null;
        private ILocalizer _localizer
        {
            get
            {
                if (this.__localizer != null)
                {
                    return this.__localizer;
                }
                return this.__localizer = this._plugin.GetGameActor<ILocalizer>();
            }
        }
        private global::HQ.IHQShopProvider __hqShopProvider = null;
        private global::HQ.IHQShopProvider _hqShopProvider
        {
            get
            {
                if (this.__hqShopProvider != null)
                {
                    return this.__hqShopProvider;
                }
                return this.__hqShopProvider = this._plugin.GetGameActor<global::HQ.IHQShopProvider>();
            }
        }
        /// <summary>
        /// Single instances reused and overwritten by every dispatch from this listener.
        /// </summary>
        private SOLDERA.Map.MapEvent mapEvent = new SOLDERA.Map.MapEvent();
        private ShopAccelerateEvent shopAccelerateEvent = new ShopAccelerateEvent();
        /// <summary>
        /// The third argument receives the needsToBeAccelerated item from OnPurchaseResult, or
        /// null.
        /// </summary>
        public delegate void ResultCallback(TransactionResult state, IPurchasable purchase, IPurchasable restriction);
    }
}
