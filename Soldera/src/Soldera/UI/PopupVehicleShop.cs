/*
 * Shows the vehicles for sale in one of three categories (resource, utility, fight), fills a
 * scroll view with pooled item prefabs, and sends a chosen item to the HQ UI's buy call. Awake
 * looks up the child widgets, hides the category buttons and badges, and shows the buttons only
 * when more than one category has stock. It also subscribes to the shop's unlocked-count event, to
 * pool preload callbacks and to the tutorial panel's provider list. Load picks the first category,
 * and OnSelectButton marks it and calls OnLoadVehicles, which clears the list, may wait for the
 * item prefab preload (OnEndPreload resumes it), then pools one item per vehicle and refreshes the
 * badges. The tutorial provider methods return overrides for two tutorials and null in every other
 * case; OnDestroy undoes the subscriptions and returns the items to the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using HQ;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using SOLDERA.Utility;
using SOLDERA.Tutorial;
using SOLDERA.Header;
using SOLDERA.Map.Utils;
using SOLDERA.HQ;
using System;
using Com.NordeVo.Calls.Dto;
using TutorialId = SOLDERA.Tutorial.TutorialId;
using VehicleCategType = global::HQ.VehicleCategType;
using VehicleType = global::HQ.VehicleType;

namespace SOLDERA.UI
{
    public class PopupVehicleShop : Popup, TutorialPanelProvider, IPoolUtilityListener
    {
        /// <summary>
        /// Static, so it is shared by every instance of the popup. It holds the id returned by the
        /// last Preload call and holds int.MinValue until one is made; OnLoadVehicles passes it to
        /// IsPreloaded to decide whether it must wait.
        /// </summary>
        private static int idPreload = int.MinValue;

        private Transform root;
        private UIScrollView scrollView;
        private UIDragScrollView dragScrollView;
        private Transform loaderTransform;
        private HQUI hqUI;
        private Transform categoryTransform;
        private Transform backTransform;
        private Transform resourcesButton;
        private Transform resourcesNotification;
        private UIBumper resourcesNotificationBumper;
        private UIColorState resourcesButtonColorState;
        private Transform utilitiesButton;
        private BoxCollider utilitiesBoxCollider;
        private Transform utilitiesNotification;
        private UIBumper utilitiesNotificationBumper;
        private UIColorState utilitiesButtonColorState;
        private Transform combatButton;
        private Transform combatNotification;
        private UIBumper combatNotificationBumper;
        private UIColorState combatButtonColorState;
        private Transform tutorialTransform;
        private BoxCollider tutorialBoxCollider;
        /// <summary>
        /// The three last*Count fields keep the purchasable counts from the previous
        /// OnLoadNotifications run, so a badge bumps only when its count changes.
        /// </summary>
        private int lastResourceVehiclesCount = 0;
        private int lastUtilitiesVehiclesCount = 0;
        private int lastCombatVehiclesCount = 0;
        /// <summary>
        /// Starts at the enum's default value. OnLoadVehicles sets it before any early return, so
        /// OnEndPreload and the unlocked-count event reload the category that was asked for last.
        /// </summary>
        private VehicleCategType selectedVehicleCategType;
        /// <summary>
        /// True until the first OnLoadVehicles call that gets as far as the badges. That call
        /// passes it as initialize, so the first bumps use Bump(false, true) and later ones use
        /// Bump(true, true).
        /// </summary>
        private bool isInitializeNotification = true;

        private Com.NordeVo.Localization.ILocalizer localizer;

        private IHQShopProvider _shopProvider;

        /// <summary>
        /// Backing field for the lazily filled _tutorialManager property below.
        /// </summary>
        private ITutorialManager __tutorialManager;


        /// <summary>
        /// Resolves services and child widgets, then sets the starting visibility. The lookups must
        /// come before OnCheckButtons and the tutorial checks, because those read the fields filled
        /// here.
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            this.root = gameObject.transform;

            this.localizer = Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>();

            this._shopProvider = Plugin.Instance.GetGameActor<IHQShopProvider>();

            // Scene-wide search for the HQUI component. OnSelectVehicle sends purchases to this
            // reference.
            this.hqUI = FindObjectOfType(typeof(HQUI)) as HQUI;
            this.scrollView = this.root.GetComponentInChildren<UIScrollView>();
            this.dragScrollView = this.root.GetComponentInChildren<UIDragScrollView>();

            this.loaderTransform = NGUIUtility.GetInstance().Find(this.root, "Loader");
            // The loader stays hidden until OnStartPreload shows it.
            this.loaderTransform.gameObject.SetActive(false);

            this.categoryTransform = NGUIUtility.GetInstance().Find(this.root, "Category");
            this.backTransform = NGUIUtility.GetInstance().Find(this.root, "Back");

            this.resourcesButton = NGUIUtility.GetInstance().Find(this.root, "Resources");
            this.resourcesButton.FindChild("Title").GetComponent<UILabel>().text = this.localizer.GetLocalizedText("BUTTON_RESOURCES", "RESOURCES");
            this.resourcesButtonColorState = this.resourcesButton.GetComponent<UIColorState>();
            // Every category button and its badge starts hidden; OnCheckButtons and
            // OnLoadNotifications decide what becomes visible.
            this.resourcesButton.gameObject.SetActive(false);
            this.resourcesNotification = this.resourcesButton.FindChild("Notification");
            this.resourcesNotificationBumper = this.resourcesNotification.GetComponent<UIBumper>();
            this.resourcesNotification.gameObject.SetActive(false);

            this.utilitiesButton = NGUIUtility.GetInstance().Find(this.root, "Utilities");
            this.utilitiesButton.FindChild("Title").GetComponent<UILabel>().text = this.localizer.GetLocalizedText("BUTTON_UTILITIES", "UTILITIES");
            this.utilitiesButtonColorState = this.utilitiesButton.GetComponent<UIColorState>();
            this.utilitiesButton.gameObject.SetActive(false);
            this.utilitiesNotification = this.utilitiesButton.FindChild("Notification");
            this.utilitiesNotificationBumper = this.utilitiesNotification.GetComponent<UIBumper>();
            this.utilitiesBoxCollider = this.utilitiesButton.GetComponent<BoxCollider>();
            this.utilitiesNotification.gameObject.SetActive(false);

            this.combatButton = NGUIUtility.GetInstance().Find(this.root, "Combat");
            this.combatButton.FindChild("Title").GetComponent<UILabel>().text = this.localizer.GetLocalizedText("BUTTON_COMBAT", "FIGHT");
            this.combatButtonColorState = this.combatButton.GetComponent<UIColorState>();
            this.combatButton.gameObject.SetActive(false);
            this.combatNotification = this.combatButton.FindChild("Notification");
            this.combatNotificationBumper = this.combatNotification.GetComponent<UIBumper>();
            this.combatNotification.gameObject.SetActive(false);

            this.tutorialTransform = NGUIUtility.GetInstance().Find(this.root, "Tutorial");
            this.tutorialBoxCollider = this.tutorialTransform.GetComponent<BoxCollider>();

            // Needs the three button and color-state fields assigned above, because it activates
            // and locks them.
            OnCheckButtons();

            UIPanel panel = this.root.GetComponent<UIPanel>();
            // Moves the popup's panel tree to the HQ shop depth.
            NGUITools.AdjustDepth(panel.gameObject, ZZConstants.DEPTH_HQ_SHOP);

            // Background touches are routed to OnTouchBackground, whose body is empty, so they do
            // nothing.
            this.OnBackground = new Callback(OnTouchBackground);

            // When the shop's count of unlocked vehicles changes, the current category is rebuilt.
            // OnDestroy removes this same handler.
            this._shopProvider.AddEventListener("EVT_HQ_VEHICLE_UNLOCKED_NUM_CHANGED", OnVehiclesUnlockedNumberChanged);

            // Registers for OnStartPreload and OnEndPreload. OnDestroy removes the registration.
            PoolUtility.GetInstance().AddListener(this);

            TutorialPanel.AddProvider(this);

            // The back button is hidden during either tutorial. OnCompleteTutorial shows it again
            // only for the faction vehicle tutorial.
            if (TutorialPanel.IsTutorial(TutorialId.TUT_LINEAR_MAIN) ||
                TutorialPanel.IsTutorial(TutorialId.TUT_EVT_FACTION_VEHICLE_BUY))
            {
                backTransform.gameObject.SetActive(false);
            }

            // The Tutorial transform is active only in the main linear tutorial. It is the focus
            // target that GetFocusTransform returns, and its collider is the only one left enabled
            // in OnChangeTutorialStep.
            tutorialTransform.gameObject.SetActive(TutorialPanel.IsTutorial(TutorialId.TUT_LINEAR_MAIN));
        }

        /// <summary>
        /// Fetches the tutorial manager from the plugin on first read and caches it in the backing
        /// field; later reads return the cached instance.
        /// </summary>
        private ITutorialManager _tutorialManager
        {
            get
            {
                if (__tutorialManager != null)
                {
                    return __tutorialManager;
                }

                return __tutorialManager = Plugin.Instance.GetGameActor<ITutorialManager>();
            }
        }


        public void Start()
        {
        }

        /// <summary>
        /// The popup's data, when present, must be a boxed int: casting another boxed type to int
        /// throws InvalidCastException. The int is then turned into a category, so data 2 selects
        /// the category whose underlying value is 2. Without data, the popup opens on RESOURCE.
        /// </summary>
        public override void Load()
        {
            base.Load();

            if (GetData() != null)
            {
                OnSelectButton((VehicleCategType) (int) GetData());
            }
            else
            {
                OnSelectButton(VehicleCategType.RESOURCE);
            }
        }

        /// <summary>
        /// Counts how many categories have at least one vehicle for sale; a null list counts as
        /// zero. Buttons are shown only when two or more categories qualify, and then only for
        /// those that qualify. With 3 resource, 0 utility and 2 fight vehicles, stateCount is 2, so
        /// the resource and combat buttons appear and utilities stays hidden. If only one category
        /// has stock, no button is shown.
        /// </summary>
        private void OnCheckButtons()
        {
            int stateCount = 0;

            List<IVehicleForSale> resourceVehiclesForSale = this._shopProvider.GetVechiclesForSale(VehicleCategType.RESOURCE);
            int resourceCount = resourceVehiclesForSale == null ? 0 : resourceVehiclesForSale.Count;
            if (resourceCount > 0)
            {
                stateCount++;
            }

            List<IVehicleForSale> utilitiesVehiclesForSale = this._shopProvider.GetVechiclesForSale(VehicleCategType.UTILITY);
            int utilitiesCount = utilitiesVehiclesForSale == null ? 0 : utilitiesVehiclesForSale.Count;
            if (utilitiesCount > 0)
            {
                stateCount++;
            }

            List<IVehicleForSale> combatVehiclesForSale = this._shopProvider.GetVechiclesForSale(VehicleCategType.FIGHT);
            int combatCount = combatVehiclesForSale == null ? 0 : combatVehiclesForSale.Count;
            if (combatCount > 0)
            {
                stateCount++;
            }

            if (stateCount > 1)
            {
                if (resourceCount > 0)
                {
                    this.resourcesButton.gameObject.SetActive(true);
                }

                if (utilitiesCount > 0)
                {
                    this.utilitiesButton.gameObject.SetActive(true);
                }

                if (combatCount > 0)
                {
                    this.combatButton.gameObject.SetActive(true);
                }
            }

            // In the main linear tutorial, all three buttons get the Lock color state whether they
            // are visible or not.
            if (TutorialPanel.IsTutorial(TutorialId.TUT_LINEAR_MAIN))
            {
                this.resourcesButtonColorState.SetState(UIColorState.State.Lock);
                this.utilitiesButtonColorState.SetState(UIColorState.State.Lock);
                this.combatButtonColorState.SetState(UIColorState.State.Lock);
            }
        }

        /// <summary>
        /// Rebuilds the current category without going through OnSelectButton, so button states are
        /// untouched.
        /// </summary>
        private void OnVehiclesUnlockedNumberChanged()
        {
            OnLoadVehicles(selectedVehicleCategType);
        }

        /// <summary>
        /// Always takes child 0. Moving each child under the temporary parent is what lowers
        /// childCount: Unity's Destroy is deferred to the end of the frame, so without the
        /// reparenting the loop would see the same child forever.
        /// </summary>
        private void OnUnloadVehicles()
        {
            while (scrollView.transform.childCount > 0)
            {
                Transform transform = scrollView.transform.GetChild(0);
                transform.parent = NGUIUtility.GetInstance().GetTemporary();

                PopupVehicleShopItem item = transform.GetComponent<PopupVehicleShopItem>();
                if (item != null) 
                {
                    // The item is reset before it goes back to the pool or is destroyed.
                    item.Reset();
                }

                PoolUtilityObject obj = transform.GetComponent<PoolUtilityObject>();
                // Children with a PoolUtilityObject go back to the pool; any other child is
                // destroyed.
                if (obj != null)
                {
                    obj.Push();
                }
                else
                {
                    Destroy(transform.gameObject);
                }
            }
        }


        /// <summary>
        /// Shows the loader in place of the list. OnLoadVehicles also calls it directly, passing
        /// null, at the start of every load.
        /// </summary>
        public void OnStartPreload(PoolUtility utility)
        {
            this.scrollView.gameObject.SetActive(false);
            this.dragScrollView.gameObject.SetActive(false);
            this.loaderTransform.gameObject.SetActive(true);
        }

        /// <summary>
        /// PoolUtility calls this when a preload finishes. It re-runs the load for the category
        /// stored before the wait began.
        /// </summary>
        public void OnEndPreload(PoolUtility utility)
        {
            OnLoadVehicles(selectedVehicleCategType);
        }

        /// <summary>
        /// Clears the list, then either waits for the item prefab or builds one pooled item per
        /// vehicle. Each exit leaves the loader or the list visible, never both.
        /// </summary>
        private void OnLoadVehicles(VehicleCategType categType)
        {
            OnUnloadVehicles();

            // Stored before the preload check, so a load that returns early can be resumed by
            // OnEndPreload for this category.
            selectedVehicleCategType = categType; 

            OnStartPreload(null);

            // The wait applies only while idPreload is not reported as preloaded. If a preload is
            // already running, the method returns and OnEndPreload will call it again. If
            // IsFileExists reports false, it starts a preload of the item prefab with the
            // configured count, saves the new id and returns. Otherwise it builds the list without
            // waiting.
            if (!PoolUtility.GetInstance().IsPreloaded(idPreload))
            {
                if (PoolUtility.GetInstance().IsPreloading())
                {
                    return;
                }

                if (!PoolUtility.GetInstance().IsFileExists(ZZConstants.FILENAME_VEHICLE_SHOP_ITEM_PREFAB))
                {
                    idPreload = PoolUtility.GetInstance().Preload(new string[]{ZZConstants.FILENAME_VEHICLE_SHOP_ITEM_PREFAB}, 
                                                                  new int[]{ZZConstants.COUNT_VEHICLE_SHOP_ITEM_PREFAB});
                    return;
                }
            }

            List<IVehicleForSale> vehicleList = this._shopProvider.GetVechiclesForSale(categType);
            // With no vehicles in this category, the list and the loader are both hidden. The
            // method returns before the badges refresh, before isInitializeNotification is cleared
            // and before the tutorial check is scheduled.
            if (vehicleList == null || vehicleList.Count == 0)
            {
                this.scrollView.gameObject.SetActive(false);
                this.dragScrollView.gameObject.SetActive(false);
                this.loaderTransform.gameObject.SetActive(false);
                return;
            }
            else 
            {
                this.scrollView.gameObject.SetActive(true);
                this.dragScrollView.gameObject.SetActive(true);
                this.loaderTransform.gameObject.SetActive(false);      
            }

            GameObject lastGameObject = null;

            foreach (IVehicleForSale vehicle in vehicleList)
            {
                // Each vehicle gets its own pooled instance of the item prefab; the prefab must
                // carry a PopupVehicleShopItem and a ButtonScale.
                GameObject gameObject = PoolUtility.GetInstance().Pool(ZZConstants.FILENAME_VEHICLE_SHOP_ITEM_PREFAB);
                PopupVehicleShopItem popupVehicleShopItem = gameObject.transform.GetComponent<PopupVehicleShopItem>();

                // Attached under the scroll view with unit scale and a zero local position.
                // OnUnloadVehicles and the tutorial methods find the items by iterating this
                // transform's children.
                gameObject.transform.parent = this.scrollView.transform;
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.localPosition = Vector3.zero;

                popupVehicleShopItem.SetData(vehicle);
                // A touch on the item calls OnSelectVehicle, which starts the purchase.
                popupVehicleShopItem.OnSelect = OnSelectVehicle;
                // Calls OnPress(false) on the item's ButtonScale.
                popupVehicleShopItem.GetComponent<ButtonScale>().OnPress(false);

                // In the main linear tutorial, every vehicle that is not TC_PROD is locked. The
                // TC_PROD item is remembered; if there are several, only the last one is kept.
                if (TutorialPanel.IsTutorial(TutorialId.TUT_LINEAR_MAIN))
                {
                    if (vehicle.VehicleType == VehicleType.TC_PROD)
                    {
                        lastGameObject = gameObject;
                    }
                    else
                    {
                        popupVehicleShopItem.GetColorState().SetState(UIColorState.State.Lock);
                    }
                }
            }

            if (lastGameObject != null)
            {
                // SetSiblingIndex(0) makes the remembered TC_PROD item the first child of the
                // scroll view.
                lastGameObject.transform.SetSiblingIndex(0);
            }

            // Only the first completed load passes true. Every later call passes false, which
            // makes the bump argument !initialize true.
            OnLoadNotifications(isInitializeNotification);
            isInitializeNotification = false;

            // The category and back widgets are raised after the items are added, and raised again
            // in OnCheckTutorial.
            NGUITools.BringForward(categoryTransform.gameObject);
            NGUITools.BringForward(backTransform.gameObject);

            // CancelInvoke first, so several loads within 0.25 seconds trigger one tutorial check,
            // 0.25 seconds after the last of them.
            CancelInvoke("OnCheckTutorial");
            Invoke("OnCheckTutorial", 0.25f);
        }

        /// <summary>
        /// Runs through Invoke from OnLoadVehicles. The main linear tutorial calls Check with no
        /// arguments; every other case passes this popup's vehicle shop start tag.
        /// </summary>
        public void OnCheckTutorial()
        {
            NGUITools.BringForward(categoryTransform.gameObject);
            NGUITools.BringForward(backTransform.gameObject);

            if (TutorialPanel.IsTutorial(TutorialId.TUT_LINEAR_MAIN))
            {
                TutorialPanel.Check();
            }
            else
            {
                TutorialPanel.Check(null, CmdTutoEventTutorialStart.TAG_POPUP_VEHICLE_SHOP);
            }
        }

        /// <summary>
        /// Returns early when the category is already selected, so touching the active category
        /// does nothing. All three buttons are first reset to enabled and Normal. The selected one
        /// is then disabled and shown Pressed, so it cannot be clicked again. Any other enum value
        /// leaves all three enabled.
        /// </summary>
        private void OnSelectButton(VehicleCategType categType)
        {
            if (selectedVehicleCategType == categType)
            {
                return;
            }

            selectedVehicleCategType = categType;

            // Update button states
            this.resourcesButton.GetComponent<UIButton>().enabled = true;
            this.resourcesButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            this.utilitiesButton.GetComponent<UIButton>().enabled = true;
            this.utilitiesButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            this.combatButton.GetComponent<UIButton>().enabled = true;
            this.combatButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);

            if (categType == VehicleCategType.RESOURCE)
            {
                this.resourcesButton.GetComponent<UIButton>().enabled = false;
                this.resourcesButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Pressed, true);
            }
            else if (categType == VehicleCategType.UTILITY)
            {
                this.utilitiesButton.GetComponent<UIButton>().enabled = false;
                this.utilitiesButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Pressed, true);
            }
            else if (categType == VehicleCategType.FIGHT)
            {
                this.combatButton.GetComponent<UIButton>().enabled = false;
                this.combatButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Pressed, true);
            }

            OnLoadVehicles(selectedVehicleCategType);
        }

        /// <summary>
        /// Overload that always passes false, so a changed count gets Bump(true, true).
        /// </summary>
        private void OnLoadNotifications()
        {
            OnLoadNotifications(false);
        }

        /// <summary>
        /// Reads the purchasable counts for all three categories but only touches the badges of
        /// buttons that are active. A zero count hides the badge. A non-zero count shows the number
        /// and bumps only when it differs from the last run: with last 0 and now 2, the badge shows
        /// "2" and bumps; the next run with 2 shows "2" without a bump.
        /// </summary>
        private void OnLoadNotifications(bool initialize)
        {
            int resourceVehiclesCount = this._shopProvider.GetPurchasableVehiclesCount(VehicleCategType.RESOURCE);
            int utilitiesVehiclesCount = this._shopProvider.GetPurchasableVehiclesCount(VehicleCategType.UTILITY);
            int combatVehiclesCount = this._shopProvider.GetPurchasableVehiclesCount(VehicleCategType.FIGHT);

            if (this.resourcesButton.gameObject.activeSelf)
            {
                if (resourceVehiclesCount == 0)
                {
                    this.resourcesNotification.gameObject.SetActive(false);
                }
                else
                {
                    this.resourcesNotification.gameObject.SetActive(true);
                    this.resourcesNotification.GetComponentInChildren<UILabel>().text = resourceVehiclesCount.ToString();
                    if (resourceVehiclesCount != lastResourceVehiclesCount)
                    {
                        this.resourcesNotificationBumper.Bump(!initialize, true);
                    }
                }
            }

            if (this.utilitiesButton.gameObject.activeSelf)
            {
                if (utilitiesVehiclesCount == 0)
                {
                    this.utilitiesNotification.gameObject.SetActive(false);
                }
                else
                {
                    this.utilitiesNotification.gameObject.SetActive(true);
                    this.utilitiesNotification.GetComponentInChildren<UILabel>().text = utilitiesVehiclesCount.ToString();
                    if (utilitiesVehiclesCount != lastUtilitiesVehiclesCount)
                    {
                        this.utilitiesNotificationBumper.Bump(!initialize, true);
                    }
                }
            }

            if (this.combatButton.gameObject.activeSelf)
            {
                if (combatVehiclesCount == 0)
                {
                    this.combatNotification.gameObject.SetActive(false);
                }
                else
                {
                    this.combatNotification.gameObject.SetActive(true);
                    this.combatNotification.GetComponentInChildren<UILabel>().text = combatVehiclesCount.ToString();
                    if (combatVehiclesCount != lastCombatVehiclesCount)
                    {
                        this.combatNotificationBumper.Bump(!initialize, true);
                    }
                }
            }

            // The last counts are stored for all three categories, including those whose buttons
            // are hidden.
            lastResourceVehiclesCount = resourceVehiclesCount;
            lastUtilitiesVehiclesCount = utilitiesVehiclesCount;
            lastCombatVehiclesCount = combatVehiclesCount;
        }

        /// <summary>
        /// The item's data is cast to IVehicle, so a data object that does not implement it throws
        /// InvalidCastException.
        /// </summary>
        public void OnSelectVehicle(PopupVehicleShopItem vehicleShopItem)
        {
            hqUI.BuyVehicle((IVehicle) vehicleShopItem.GetData());
        }

        /// <summary>
        /// The back button closes the popup through Hide.
        /// </summary>
        public void OnTouchBack(Transform transform)
        {
            Hide();
        }

        public void OnTouchBackground(Popup popup)
        {
        }

        /// <summary>
        /// The three OnTouch category handlers call OnSelectButton, which ignores a touch on the
        /// category that is already selected.
        /// </summary>
        public void OnTouchResources(Transform transform)
        {
            OnSelectButton(VehicleCategType.RESOURCE);
        }

        public void OnTouchUtilities(Transform transform)
        {
            OnSelectButton(VehicleCategType.UTILITY);
        }

        public void OnTouchCombat(Transform transform)
        {
            OnSelectButton(VehicleCategType.FIGHT);
        }

        /// <summary>
        /// Tears down in reverse of Awake. The header's camera depth is restored only if a
        /// HeaderManager instance exists. The pool and tutorial registrations are removed, and the
        /// items are returned to the pool before the provider reference is cleared.
        /// </summary>
        public override void OnDestroy()
        {
            if (HeaderManager.IsInstance())
            {
                HeaderManager.GetInstance().RestoreCameraDepth();
            }

            PoolUtility.GetInstance().RemoveListener(this);

            TutorialPanel.RemoveProvider(this);

            OnUnloadVehicles();

            localizer = null;

            // The shop event handler is removed only while the provider is still set, and the
            // provider is then cleared, so this block has no effect the second time.
            if(this._shopProvider != null)
            {
                this._shopProvider.RemoveEventListener("EVT_HQ_VEHICLE_UNLOCKED_NUM_CHANGED", OnVehiclesUnlockedNumberChanged);
                this._shopProvider = null;
            }

            base.OnDestroy();
        }


        /// <summary>
        /// Acts only in the main linear tutorial. It simulates a touch on every listed item whose
        /// vehicle Type is TC_PROD, and assumes every child of the scroll view has a
        /// PopupVehicleShopItem.
        /// </summary>
        public void OnTouchTutorialButton()
        {
            if(!TutorialPanel.IsTutorial(TutorialId.TUT_LINEAR_MAIN))
            {
                return;
            }

            for(int i = 0; i < scrollView.transform.childCount; i++)
            {
                PopupVehicleShopItem popupVehicleShopItem = scrollView.transform.GetChild(i).GetComponent<PopupVehicleShopItem>();
                IVehicleForSale vehicle = (IVehicleForSale)popupVehicleShopItem.GetData();
                if(vehicle.Type == VehicleType.TC_PROD)
                {
                    popupVehicleShopItem.OnTouch(null);
                }
            }
        }

        /// <summary>
        /// Returns false for the main linear tutorial's vehicle buy step, true for the faction buy
        /// step, and null in all other cases.
        /// </summary>
        public bool? GetHintsVisibility(TutorialId id, ITutorialLinearStep step)
        {
            if (id == TutorialId.TUT_LINEAR_MAIN && 
                step.Type == TutorialsLinearStepType.TUT_SHOW_VEHICLE_BUY)
            {
                return false;
            }

            if (id == TutorialId.TUT_EVT_FACTION_VEHICLE_BUY)
            {
                switch(step.Type)
                {
                    case TutorialsLinearStepType.TUT_EVT_BUY_FACTION_VEH:
                        return true;
                }
            }

            return null;
        }

        /// <summary>
        /// Only for the faction buy step: X is float.MaxValue, and Y sits 110 units, scaled by the
        /// screen ratio, below the top of the screen. With a ratio of 2, Y is top minus 220.
        /// </summary>
        public Vector3? GetHintsPoisition(TutorialId id, ITutorialLinearStep step)
        {
            if (id == TutorialId.TUT_EVT_FACTION_VEHICLE_BUY)
            {
                switch(step.Type)
                {
                    case TutorialsLinearStepType.TUT_EVT_BUY_FACTION_VEH:
                        float ratio = NGUIUtility.GetInstance().GetScreenRatio();
                        return new Vector3(float.MaxValue,
                                           NGUIUtility.GetInstance().GetScreenBoundary().top - 110.0f * ratio);
                }
            }

            return null;
        }

        public bool? GetHintsButtonVisibility(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public float? GetHintsButtonDelay(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }       

        /// <summary>
        /// For the faction buy step, the hint may be as wide as the screen width, truncated to an
        /// int.
        /// </summary>
        public Int32? GetHintsMaxWidth(TutorialId id, ITutorialLinearStep step)
        {
            if (id == TutorialId.TUT_EVT_FACTION_VEHICLE_BUY)
            {   
                switch(step.Type)
                {
                   case TutorialsLinearStepType.TUT_EVT_BUY_FACTION_VEH:

                        return (int) NGUIUtility.GetInstance().GetScreenSize().width;
                }
            }

            return null;
        }

        /// <summary>
        /// For the faction buy step, the hint is right-aligned.
        /// </summary>
        public UIContextualHints.Alignment? GetHintsAlignment(TutorialId id, ITutorialLinearStep step)
        {
            if (id == TutorialId.TUT_EVT_FACTION_VEHICLE_BUY)
            {
                switch(step.Type)
                {
                    case TutorialsLinearStepType.TUT_EVT_BUY_FACTION_VEH:

                        return UIContextualHints.Alignment.Right;
                }
            }

            return null;
        }

        /// <summary>
        /// In the main linear tutorial's buy step, focus goes to the Tutorial transform, but only
        /// once at least one item is listed. In the faction buy step, focus goes to the utilities
        /// category button.
        /// </summary>
        public Transform GetFocusTransform(TutorialId id, ITutorialLinearStep step)
        {
            if (scrollView.transform.childCount > 0 && 
                id == TutorialId.TUT_LINEAR_MAIN && 
                step.Type == TutorialsLinearStepType.TUT_SHOW_VEHICLE_BUY)
            {
                return tutorialTransform;
            }

            if (id == TutorialId.TUT_EVT_FACTION_VEHICLE_BUY)
            {
                switch(step.Type)
                {
                    case TutorialsLinearStepType.TUT_EVT_BUY_FACTION_VEH:

                        return utilitiesButton;
                }
            }

            return null;
        }

        public ITileCoordQr GetFocusTileCoordinate(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public Vector3? GetFocusPosition(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public SOLDERA.Primitive.Size? GetFocusSize(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public float? GetFocusDelay(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public Transform GetHighlightTransform(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        /// <summary>
        /// The arrow is rotated 180 degrees for the main linear buy step (only when items are
        /// listed) and 270 degrees for the faction buy step.
        /// </summary>
        public Single? GetArrowRotation(TutorialId id, ITutorialLinearStep step)
        {
            if (scrollView.transform.childCount > 0 &&
                id == TutorialId.TUT_LINEAR_MAIN && 
                step.Type == TutorialsLinearStepType.TUT_SHOW_VEHICLE_BUY)
            {
                return 180.0f;
            }

            if (id == TutorialId.TUT_EVT_FACTION_VEHICLE_BUY)
            {
                switch(step.Type)
                {
                    case TutorialsLinearStepType.TUT_EVT_BUY_FACTION_VEH:

                        return 270.0f;
                }
            }

            return null;
        }

        public string GetArrowText(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        /// <summary>
        /// The progression display is hidden for both tutorial buy steps.
        /// </summary>
        public bool? GetProgressionVisibility(TutorialId id, ITutorialLinearStep step)
        {
            if (id == TutorialId.TUT_LINEAR_MAIN && 
                step.Type == TutorialsLinearStepType.TUT_SHOW_VEHICLE_BUY)
            {
                return false;
            }

            if (id == TutorialId.TUT_EVT_FACTION_VEHICLE_BUY)
            {
                switch(step.Type)
                {
                    case TutorialsLinearStepType.TUT_EVT_BUY_FACTION_VEH:

                        return false;
                }
            }

            return null;
        }

        public bool? GetMeetConditions(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public bool? GetActionCallback(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        /// <summary>
        /// When the faction tutorial loads, the category and back widgets are raised above the
        /// rest.
        /// </summary>
        public void OnLoadTutorial( TutorialId id, ITutorialLinearStep step )
        {
            if (id == TutorialId.TUT_EVT_FACTION_VEHICLE_BUY)
            {
                NGUITools.BringForward(categoryTransform.gameObject);
                NGUITools.BringForward(backTransform.gameObject);
            }
        }

        /// <summary>
        /// For each of the two buy steps, every BoxCollider under the root is disabled and then
        /// only the step's target is re-enabled: the Tutorial collider, or the utilities button
        /// collider. GetComponentsInChildren skips inactive objects by default, so colliders on
        /// inactive objects are left as they are.
        /// </summary>
        public void OnChangeTutorialStep( TutorialId id, ITutorialLinearStep currentStep, ITutorialLinearStep previousStep )
        {
            if (id == TutorialId.TUT_LINEAR_MAIN && 
                currentStep.Type == TutorialsLinearStepType.TUT_SHOW_VEHICLE_BUY)
            {
                BoxCollider[] boxColliders = root.GetComponentsInChildren<BoxCollider>();
                for(int i = 0; i < boxColliders.Length; i++)
                {
                    boxColliders[i].enabled = false;
                }

                tutorialBoxCollider.enabled = true;
            }

            if (id == TutorialId.TUT_EVT_FACTION_VEHICLE_BUY && 
                currentStep.Type == TutorialsLinearStepType.TUT_EVT_BUY_FACTION_VEH)
            {
                BoxCollider[] boxColliders = root.GetComponentsInChildren<BoxCollider>();
                for(int i = 0; i < boxColliders.Length; i++)
                {
                    boxColliders[i].enabled = false;
                }

                utilitiesBoxCollider.enabled = true;

                NGUITools.BringForward(categoryTransform.gameObject);
            }
        }

        /// <summary>
        /// Only the faction tutorial's completion is handled. It shows and raises the back button
        /// again and re-enables the BoxColliders on active objects under the root. Completing the
        /// main linear tutorial changes nothing here.
        /// </summary>
        public void OnCompleteTutorial( TutorialId id)
        {
            if (id == TutorialId.TUT_EVT_FACTION_VEHICLE_BUY)
            {
                backTransform.gameObject.SetActive(true);
                NGUITools.BringForward(backTransform.gameObject);

                BoxCollider[] boxColliders = root.GetComponentsInChildren<BoxCollider>();
                for(int i = 0; i < boxColliders.Length; i++)
                {
                    boxColliders[i].enabled = true;
                }
            }
        }
    }
}
