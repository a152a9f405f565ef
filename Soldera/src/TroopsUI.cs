/*
 * Drives the troop configuration scene in one of three modes: attacking a hostile territory,
 * reinforcing an owned building, or configuring a sector. OnActive asks the troop logic provider
 * for a territory configurator and falls back to the sector configurator. It then picks the mode
 * and panel, fills the scroll view with one widget per troop, binds the slot widgets, and
 * subscribes to wallet, dispose, zombie and boss events. A dispose event loads the map scene,
 * optionally handing it the last territory or sector through scene data. OnDeactive removes those
 * subscriptions, cancels the configuration and clears both configurators, and OnDestroy runs that
 * same teardown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Soldera.CommRoom;

using SOLDERA.Utility;
using SOLDERA.Sound;
using SOLDERA.Map;
using SOLDERA.Map.UI;
using SOLDERA.Map.Sprite;
using SOLDERA.Tutorial;
using SOLDERA.UI;
using SOLDERA.Header;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Calls.Dto;
using Faction;
using Troops;
using Shop;
using ZombieAttacks;
using Boss;
using TutorialId = SOLDERA.Tutorial.TutorialId;
using TroopType = Troops.TroopType;
using CurrencyType = Shop.CurrencyType;

/// <summary>
/// Troops UI class.
/// </summary>
public partial class TroopsUI : Scene, SOLDERA.UI.IPopupListener, TutorialPanelProvider
{

    /// <summary>
    /// The instance.
    /// </summary>
    private static TroopsUI instance = null;

    /// <summary>
    /// The low quality background.
    /// </summary>
    public GameObject LowQualityBackground;
    /// <summary>
    /// Toggled together with LowQualityBackground: OnActive shows only the low quality one, and
    /// OnDeactive hides both.
    /// </summary>
    public GameObject HighQualityBackground;
    /// <summary>
    /// Material of the low quality background mesh; Awake sets its _Aspect once and Update writes
    /// ParallaxSlider into its _Slider every frame.
    /// </summary>
    private Material LowQualityBackgroundMaterial;

    #region UI References
    /// <summary>
    /// The root.
    /// </summary>
    private Transform root;
    #endregion

    /// <summary>
    /// The mode.
    /// </summary>
    private Mode mode = Mode.None;

    /// <summary>
    /// Mode enumerator.
    /// </summary>
    public enum Mode
    {

        /// <summary>
        /// The none.
        /// </summary>
        None,

        /// <summary>
        /// The reinforcement.
        /// </summary>
        Reinforcement,

        /// <summary>
        /// The attack.
        /// </summary>
        Attack,

        /// <summary>
        /// The sector.
        /// </summary>
        Sector
    };

    /// <summary>
    /// The camera reference.
    /// </summary>
    private Camera cameraReference;

    /// <summary>
    /// The strong currency.
    /// </summary>
    private Transform strongCurrency;

    /// <summary>
    /// The troop currency.
    /// </summary>
    private Transform troopCurrency;

    /// <summary>
    /// The troop currency label.
    /// </summary>
    private UILabel troopCurrencyLabel;

    /// <summary>
    /// The scroll view.
    /// </summary>
    private UIScrollView scrollView;

    /// <summary>
    /// The scroll view menu.
    /// </summary>
    private UIScrollViewMenu scrollViewMenu;

    /// <summary>
    /// The promo transform.
    /// </summary>
    private Transform promoTransform;

    /// <summary>
    /// The promo label.
    /// </summary>
    private UILabel promoLabel;

    /// <summary>
    /// The reinforcement panel.
    /// </summary>
    private TroopsReinforceUI reinforcePanel;

    /// <summary>
    /// The attack panel.
    /// </summary>
    private TroopsAttackUI attackPanel;

    /// <summary>
    /// The sector panel.
    /// </summary>
    private TroopsSectorUI sectorPanel;

    /// <summary>
    /// The slots panel.
    /// </summary>
    private Transform slotsPanel;

    /// <summary>
    /// The tutorial transform.
    /// </summary>
    private Transform tutorialTransform;

    /// <summary>
    /// The troop configuration manager.
    /// </summary>
    private ITroopConfigurationManager troopConfigurationManager;

    /// <summary>
    /// The sector troop configuration manager.
    /// </summary>
    private ITroopSectorConfigurationManager sectorTroopConfigurationManager;

    /// <summary>
    /// The Zombie attack provider.
    /// </summary>
    private IZombieAttackProvider zombieAttackProvider;

    /// <summary>
    /// The Zombie boss provider.
    /// </summary>
    private IZombieBossProvider bossProvider;

    /// <summary>
    /// Scroll arrows for the troop list. Main tutorial steps hide them, while OnActive, steps of
    /// other tutorials and OnCompleteTutorial show them and bring them forward again.
    /// </summary>
    private Transform nextItemButtonTransform;
    private Transform previousItemButtonTransform;

    /// <summary>
    /// TutorialEvent.
    /// </summary>
    private TutorialEvent tutorialEvent = new TutorialEvent();

    /// <summary>
    /// The last territory.
    /// </summary>
    private ITerritory lastTerritory;

    /// <summary>
    /// Sector being configured, kept so OnDisposeConfigurationSector can hand it to the map scene
    /// when shouldPassSectorOnQuit is set; cleared on every sector dispose.
    /// </summary>
    private ISector lastSector;

    /// <summary>
    /// The default selected item.
    /// </summary>
    private UIScrollViewMenuItem defaultSelectedItem;

    /// <summary>
    /// Whether troops count can currency progression should be animated.
    /// </summary>
    private bool animateProgression;

    /// <summary>
    /// Layout component of the slots panel; OnActive disables it first and enables it again only
    /// when a territory configurator is present.
    /// </summary>
    private UIAlignContent alignContent;

    /// <summary>
    /// shouldPassTerritoryOnQuit is set when OnActive finds scene data waiting, and
    /// shouldPassSectorOnQuit in sector mode. On dispose they decide whether the last territory or
    /// sector is written back as scene data; OnDeactive resets both.
    /// </summary>
    private bool shouldPassTerritoryOnQuit;
    private bool shouldPassSectorOnQuit;

    /// <summary>
    /// Busy popup shown while the sector configurator is not ready; null whenever none is shown.
    /// </summary>
    private PopupBusy popupBusy = null;

    /// <summary>
    /// Set only by OnDestroy, so the OnDeactive it calls skips reactivating the map and the header
    /// frame-buffer quad.
    /// </summary>
    private bool isDestroying;

    /// <summary>
    /// Lazy property: the first read fetches the service from the plugin and caches it in the
    /// backing field. A null result is not cached, so it is fetched again on the next read; the
    /// properties below follow the same pattern.
    /// </summary>
    private IShopManager shopManager {
        get
        {
            if (_shopManager == null)
            {
                _shopManager = Plugin.Instance.GetGameActor<IShopManager>();
            }
            return _shopManager;
        }
    }
    private IShopManager _shopManager;

    private ISectorProvider sectorProvider
    {
        get
        {
            if (_sectorProvider == null)
            {
                _sectorProvider = Plugin.Instance.GetGameActor<ISectorProvider>();
            }
            return _sectorProvider;
        }
    }
    private ISectorProvider _sectorProvider;

    private IMapLogicProvider mapLogic
    {
        get
        {
            if (_mapLogic == null)
            {
                _mapLogic = Plugin.Instance.GetGameActor<IMapLogicProvider>();
            }
            return _mapLogic;
        }
    }
    private IMapLogicProvider _mapLogic;

    private IFactionsProvider factionsProvider
    {
        get
        {
            if (_factionsProvider == null)
            {
                _factionsProvider = Plugin.Instance.GetGameActor<IFactionsProvider>();
            }
            return _factionsProvider;
        }
    }
    private IFactionsProvider _factionsProvider;

    /// <summary>
    /// Same lazy caching for the front event dispatcher, which OnActive uses to announce the
    /// tutorial start.
    /// </summary>
    private IEventDispatcher _frontDispatcher
    {
        get
        {
            if (null != __frontDispatcher)
            {
                return __frontDispatcher;
            }
            return __frontDispatcher = Plugin.Instance.FrontDispatcher;
        }
    }
    private IEventDispatcher __frontDispatcher;

    /// <summary>
    /// Same lazy caching for the comm room singleton; callers check it for null before adding or
    /// removing their listener.
    /// </summary>
    private CommRoom _commRoom
    {
        get
        {
            if (null != __commRoom)
            {
                return __commRoom;
            }
            return __commRoom = CommRoom.instance;
        }
    }
    private CommRoom __commRoom;

    /// <summary>
    /// Found in Awake by a scene-wide search; ParallaxSlider reads its scroll panel.
    /// </summary>
    private UIParallaxBackground parallaxBackground;

    /// <summary>
    /// Maps the panel's horizontal clip offset to a slider value: an offset of -750 gives 0, 0
    /// gives 0.5 and 750 gives 1. Nothing clamps the result, so offsets beyond that range give
    /// values outside 0 to 1.
    /// </summary>
    public float ParallaxSlider
    {
        get
        {
            return (parallaxBackground.scrollView.panel.clipOffset.x + 750) / 1500;
        }
    }

    /// <summary>
    /// Awake this instance.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        root = gameObject.transform;
        cameraReference = root.FindChild("Camera").GetComponent<Camera>();

        // Static reference returned by GetInstance; it is set here and cleared nowhere in this
        // class.
        instance = gameObject.GetComponent<TroopsUI>();

        // The attack provider is fetched as the global manager type and held through the provider
        // interface. Either provider may be null, and every use of them here checks for that.
        zombieAttackProvider = Plugin.Instance.GetGameActor<IZombieAttackGlobalManager>();
        bossProvider = Plugin.Instance.GetGameActor<IZombieBossProvider>();
        SetAsReady();

        parallaxBackground = FindObjectOfType<UIParallaxBackground>();

        // Sizes the background quad to the camera's aspect at a height of 720 units; a 16:9 camera
        // gives about 1280 by 720.
        LowQualityBackground.transform.localScale = new Vector3(720 * cameraReference.aspect, 720, 720);
        LowQualityBackgroundMaterial = LowQualityBackground.GetComponent<MeshRenderer>().material;
        // Reading .material gives this renderer its own material instance, so the _Aspect and
        // _Slider values written later affect only this background.
        LowQualityBackgroundMaterial.SetFloat("_Aspect", cameraReference.aspect);
    }

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <returns>The instance.</returns>
    public static TroopsUI GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Gets the scroll view menu.
    /// </summary>
    /// <returns>The scroll view menu.</returns>
    public UIScrollViewMenu GetScrollViewMenu()
    {
        return scrollViewMenu;
    }

    /// <summary>
    /// Gets the mode.
    /// </summary>
    /// <returns>The mode.</returns>
    public Mode GetMode()
    {
        return mode;
    }

    /// <summary>
    /// Gets the scene camera.
    /// </summary>
    /// <returns>The scene camera.</returns>
    public override UnityEngine.Camera GetSceneCamera()
    {
        return cameraReference;
    }

    /// <summary>
    /// Renders a single frame of the scene camera into the given texture, then resets the target so
    /// the camera draws to the screen again.
    /// </summary>
    public override void TakeSnapshot(RenderTexture target)
    {
        cameraReference.targetTexture = target;
        cameraReference.Render();
        cameraReference.targetTexture = null;
    }

    /// <summary>
    /// Raises the active event.
    /// </summary>
    public override void OnActive()   
    {
        base.OnActive();

		// The header, side panels, bubbles and default popups are closed on every activation,
		// including a resume from pause.
		HeaderManager.GetInstance().Enable(false);
        HeaderManager.GetInstance().RestoreCameraDepth();

        MapLeftMenuUI.CloseAllSidePanels();
        BubbleManager.GetInstance().CloseAllBubbles();
        PopupManager.GetInstance().ClosePopupsWithCategory(Popup.Category.Default);

        // A resume from pause keeps the widgets, configurators and subscriptions built earlier, so
        // the rest of the setup is skipped.
        if (GetPreviousSceneState() == SceneState.SceneStatePause)
        {
            return;
        }

        if (HeaderUI.FrameBufferQuadTransform != null)
        {
            HeaderUI.FrameBufferQuadTransform.gameObject.SetActive(false);
        }

        // Deactivates the map while this scene runs; OnDeactive sends the matching reactivation
        // unless the scene is being destroyed.
        Plugin.Instance.DispatchEventToController("EVT_CTR_ACTIVATE_DEACTIVATE_MAP", new MapActivationEvent(this, false, false));

    // lowQuality is fixed to true here, so only the low quality background is shown.
    bool lowQuality = true;
    LowQualityBackground.SetActive(lowQuality);
    HighQualityBackground.SetActive(!lowQuality);

        // Tells the tutorial controller that the troops scene started, reusing the single event
        // object held in the field.
        tutorialEvent.Tag = CmdTutoEventTutorialStart.TAG_SCENE_TROOPS;
        _frontDispatcher.DispatchEvent("EVT_TUTO_CTRL_EVENT_TUTORIAL_START", tutorialEvent);

        // Gets scrollview.
        scrollView = root.GetComponentInChildren<UIScrollView>();
        scrollViewMenu = scrollView.GetComponentInChildren<UIScrollViewMenu>();

        // Gets the different currencies transform.
        strongCurrency = NGUIUtility.GetInstance().Find(root, "Currencies").FindChild("StrongCurrency");
        troopCurrency = NGUIUtility.GetInstance().Find(root, "Currencies").FindChild("TroopCurrency");
        troopCurrencyLabel = NGUIUtility.GetInstance().Find(root, "TroopCurrency").FindChild("Value").GetComponent<UILabel>();

        nextItemButtonTransform = NGUIUtility.GetInstance().Find(root, "NextItemButton");
        previousItemButtonTransform = NGUIUtility.GetInstance().Find(root, "PreviousItemButton");

        // The slot widgets are found by path, and their alignment is switched off until the mode
        // is known.
        slotsPanel = NGUIUtility.GetInstance().Find(root, "Panel").FindChild("Slots");
        alignContent = slotsPanel.GetComponent<UIAlignContent>();
        alignContent.enabled = false;

        tutorialTransform = NGUIUtility.GetInstance().Find(root, "Panel").FindChild("Tutorial");
        tutorialTransform.gameObject.SetActive(false);

        // Gets the panel to determine whether it's attack or reinforcement
        attackPanel = NGUIUtility.GetInstance().Find(root, "Panel").FindChild("Attack").GetComponent<TroopsAttackUI>();
        reinforcePanel = NGUIUtility.GetInstance().Find(root, "Panel").FindChild("Reinforce").GetComponent<TroopsReinforceUI>();
        sectorPanel = NGUIUtility.GetInstance().Find(root, "Panel").FindChild("Sector").GetComponent<TroopsSectorUI>();

        // Gets the territory configurator.
        troopConfigurationManager = Plugin.Instance.GetGameActor<ITroopLogicProvider>().TerritoryConfigurator;

        if (troopConfigurationManager != null)
        {
            // Removing the listener before adding it keeps a single registration, because OnActive
            // can run more than once, for example again from OnRefreshView.
            troopConfigurationManager.RemoveEventListener("EVT_TROOP_CONF_DISPOSED", OnDisposeConfiguration);
            troopConfigurationManager.AddEventListener("EVT_TROOP_CONF_DISPOSED", OnDisposeConfiguration);
        }
        else
        {
            sectorTroopConfigurationManager = Plugin.Instance.GetGameActor<ITroopLogicProvider>().SectorConfigurator;
            // As in the territory branch, the listener is removed before it is added, so repeated
            // activations never register it twice.
            sectorTroopConfigurationManager.RemoveEventListener("EVT_TROOP_CONF_DISPOSED", OnDisposeConfigurationSector);
            sectorTroopConfigurationManager.AddEventListener("EVT_TROOP_CONF_DISPOSED", OnDisposeConfigurationSector);

            // When the sector configurator is not ready, every panel is hidden behind a busy popup
            // and setup stops here. OnRefreshView reruns OnActive once EVT_READY arrives.
            if (!sectorTroopConfigurationManager.IsReady)
            {
                sectorTroopConfigurationManager.AddEventListener("EVT_READY", OnRefreshView);

                slotsPanel.gameObject.SetActive(false);
                attackPanel.gameObject.SetActive(false);
                reinforcePanel.gameObject.SetActive(false);
                sectorPanel.gameObject.SetActive(false);
                ShowPopupBusy();
                return;
            }
        }

        // Every slot widget is made visible here; sector mode then keeps only the first one.
        slotsPanel.gameObject.SetActive(true);
        for (int i = 0; i < slotsPanel.childCount; i++)
        {
            slotsPanel.GetChild(i).gameObject.SetActive(true);
        }

        if (troopConfigurationManager != null)
        {
            alignContent.enabled = true;
            // A hostile territory opens the attack panel and an owned building the reinforcement
            // panel. Any other territory state leaves the mode and the panels as they were.
            if (troopConfigurationManager.Territory.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE)
            {
                mode = Mode.Attack;

                attackPanel.gameObject.SetActive(true);
                attackPanel.OnActive();

                reinforcePanel.gameObject.SetActive(false);
                sectorPanel.gameObject.SetActive(false);

                lastTerritory = troopConfigurationManager.Territory;
            }
            else if (troopConfigurationManager.Territory.TerritoryStateType == TerritoryStateType.BUILDING_OWNED)
            {
                mode = Mode.Reinforcement;

                attackPanel.gameObject.SetActive(false);

                reinforcePanel.gameObject.SetActive(true);
                reinforcePanel.OnActive();

                sectorPanel.gameObject.SetActive(false);

                lastTerritory = troopConfigurationManager.Territory;
            }
        }
        else if (sectorTroopConfigurationManager.Sector != null)
        {
            mode = Mode.Sector;

            // The single sector slot is capped at the number of territories the player holds in
            // that sector; every other slot widget is then hidden.
            slotsPanel.GetChild(0).GetComponent<TroopSlotUI>().SetMaxTroops(sectorTroopConfigurationManager.Sector.MyTerritoriesCount);
            for (int i = 0; i < slotsPanel.childCount; i++)
            {
                slotsPanel.GetChild(i).gameObject.SetActive(i == 0);
            }

            attackPanel.gameObject.SetActive(false);
            reinforcePanel.gameObject.SetActive(false);
            sectorPanel.gameObject.SetActive(true);
            sectorPanel.OnActive();

            lastSector = sectorTroopConfigurationManager.Sector;
            shouldPassSectorOnQuit = true;
        }
        else
        {
            // Cancelling the territory configuration will end up with an EVT_DISPOSED 
            // dispatched to this scene, and lead the game to the map scene.
            if (troopConfigurationManager != null)
            {
                troopConfigurationManager.CancelConfiguration();
            }
            if (sectorTroopConfigurationManager != null)
            {
                sectorTroopConfigurationManager.CancelConfiguration();
            }
        }

        // Troops are loaded before the slots, and both read whichever configurator was chosen
        // above.
        OnLoadTroops();
        OnLoadTroopSlots();

        PopupManager.GetInstance().AddListener(this);

        // The progress bars take the current wallet values without animation; animation is turned
        // on afterwards for later changes.
        animateProgression = false;
        IWallet currencies;
        if (troopConfigurationManager != null)
        {
            currencies = troopConfigurationManager.Wallet;
        }
        else
        {
            currencies = sectorTroopConfigurationManager.Wallet;
        }

        // Remove-then-add, as with the dispose listener, so repeated activations never register
        // the wallet handler twice.
        currencies.RemoveEventListener("EVT_WALLET_AMOUNT_CHANGED", OnWalletChanged);
        currencies.AddEventListener("EVT_WALLET_AMOUNT_CHANGED", OnWalletChanged);
        OnWalletChanged();

        animateProgression = true;

        // Scene data present on entry sets the flag that makes OnDisposeConfiguration hand the
        // territory back; the data itself is cleared at once.
        if (SceneManager.GetInstance().GetData() != null)
        {
            shouldPassTerritoryOnQuit = true;
            SceneManager.GetInstance().SetData(null);
        }

        // When a zombie attack warning is already running, the configuration is cancelled
        // immediately. Otherwise the scene subscribes and cancels when the warning begins.
        if (zombieAttackProvider != null)
        {
            if (zombieAttackProvider.IsInWarningMode)
            {
                onZombieAttackBegan();
            }
            else
            {
                zombieAttackProvider.AddEventListener("EVT_ZOMBIE_WARNING_MODE_BEGAN", onZombieAttackBegan);
            }
        }
        if (bossProvider != null)
        {
            // The boss provider is checked through its runway mode, but listened to on the same
            // warning event name as the attack provider.
            if (bossProvider.IsInRunwayMode)
            {
                onZombieAttackBegan();
            }
            else
            {
                bossProvider.AddEventListener("EVT_ZOMBIE_WARNING_MODE_BEGAN", onZombieAttackBegan);
            }
        }

        nextItemButtonTransform.gameObject.SetActive(true);
        NGUITools.BringForward(nextItemButtonTransform.gameObject);
        previousItemButtonTransform.gameObject.SetActive(true);
        NGUITools.BringForward(previousItemButtonTransform.gameObject);

        // Check tutorial.
        TutorialPanel.Check(this);
        // The tutorial helper object is visible only while the main linear tutorial runs.
        tutorialTransform.gameObject.SetActive(TutorialPanel.IsTutorial(TutorialId.TUT_LINEAR_MAIN));

        // Display promo
        if (null != troopConfigurationManager)
        {
            // The promo badge on the send button shows a scout discount. A starter pack pass takes
            // precedence over faction leadership of the territory's sector, and when neither
            // applies the badge is hidden.
            var sector = sectorProvider.GetSector(troopConfigurationManager.Territory.SectorId);
            promoTransform = attackPanel.transform.FindChild("SendButton").FindChild("Promo");
            promoTransform.gameObject.SetActive(true);
            if (null != promoTransform)
            {
                promoLabel = promoTransform.GetComponentInChildren<UILabel>();
            }

            if (shopManager.HasStarterPackPass)
            {
                if (null != promoTransform && null != promoLabel)
                {
                    promoTransform.gameObject.SetActive(true);

                    // The ratio becomes a negative percentage; for example, a ratio of 0.25 gives
                    // the text -25%.
                    promoLabel.text = (
                        "-" + 
                        (
                            System.Convert.ToDouble(shopManager.ScoutTimePassPromoRatio) * 100
                        )
                      .ToString() + 
                        "%"
                    );
                }
            }
            else if (null != sector && sector.IsMyFactionLeaderOnSector)
            {
                if (null != promoTransform && null != promoLabel)
                {
                    promoTransform.gameObject.SetActive(true);

                    // Same format, built from the faction sector leader reward's scout duration
                    // coefficient.
                    promoLabel.text = (
                        "-" +
                        (
                            System.Convert.ToDouble(factionsProvider.FactionSectorLeaderReward.ScoutDurationCoeff) * 100
                        )
                        .ToString() +
                        "%"
                    );
                }
            }
            else
            {
                if (null != promoTransform)
                {
                    promoTransform.gameObject.SetActive(false);
                }
            }
        }

        // The tutorial is rechecked whenever the comm room returns to this scene; OnDeactive
        // removes this listener again.
        if (null != _commRoom)
        {
            _commRoom.AddEventListener("EVT_COMM_ROOM_DID_GO_TO_CURRENT_SCENE", OnRestoreCurrentScene);
        }

        // Raises both currency widgets above the other widgets' depth.
        NGUITools.BringForward(strongCurrency.gameObject);
        NGUITools.BringForward(troopCurrency.gameObject);
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    public override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    public void Update()
    {
        // Until the default item sits in the center, the menu is told to select it every frame.
        // The tutorial check is pushed back to 0.25 seconds after the last such frame. Once the
        // item is centered, the field is cleared and this block stops running.
        if (defaultSelectedItem != null)
        {
            if (!defaultSelectedItem.IsCenter())
            {
                CancelInvoke("OnCheckHighlight");
                Invoke("OnCheckHighlight", 0.25f);

                scrollViewMenu.Select(defaultSelectedItem.transform);
            }
            else
            {
                defaultSelectedItem = null;
            }
        }
        // Advances the shared interpolators with game time and passes the parallax position to the
        // background shader.
        AnimatedInterpolatorManager.update(Time.time);

        LowQualityBackgroundMaterial.SetFloat("_Slider", ParallaxSlider);
    }

    /// <summary>
    /// Called by name through Invoke from Update after the default selection settles.
    /// </summary>
    public void OnCheckHighlight()
    {
        TutorialPanel.Check();
    }

    /// <summary>
    /// Raises the wallet changed event.
    /// </summary>
    private void OnWalletChanged()
    {
        // Both configurators are null after OnDeactive, so a wallet event arriving late does
        // nothing.
        if (null == troopConfigurationManager && null == sectorTroopConfigurationManager)
        {
            return;
        }

        IWallet currencies;
        if (troopConfigurationManager != null)
        {
            currencies = troopConfigurationManager.Wallet;
        }
        else
        {
            currencies = sectorTroopConfigurationManager.Wallet;
        }
        if (null == currencies)
        {
            return;
        }

        IWalletItem troopWalletItem = currencies.GetItem(CurrencyType.TROOP_CURRENCY);
        if (troopWalletItem != null)
        {
            // The amount is cast to float for the progress widget, and animateProgression decides
            // whether the change is animated.
            troopCurrency.GetComponent<UIProgression>().SetValue((float)troopWalletItem.Amount, animateProgression);
        }
        // A negative troop balance turns the label red. Zero or more, or a missing troop item,
        // keeps it white.
        if (troopWalletItem != null && troopWalletItem.Amount < 0d)
        {
            troopCurrencyLabel.color = Color.red;
        }
        else
        {
            troopCurrencyLabel.color = Color.white;
        }

        IWalletItem currencyWalletItem = currencies.GetItem(CurrencyType.STRONG_CURRENCY);
        if (currencyWalletItem != null)
        {
            strongCurrency.GetComponent<UIProgression>().SetValue((float)currencyWalletItem.Amount, animateProgression);
        }

        // Tutorial.
        if (TutorialPanel.IsTutorial(TutorialId.TUT_LINEAR_MAIN))
        {
            // The main tutorial's focus arrow text is rebuilt on every wallet change; GetArrowText
            // derives it from slot 0's soldier count.
            TutorialPanel panel = TutorialPanel.GetInstance();
            if (panel != null)
            {
                panel.RefreshFocusArrowText();
            }
        }
    }

    /// <summary>
    /// Raises the disable troops event.
    /// </summary>
    private void OnUnloadTroops()
    {
        if (null != scrollView)
        {
            // Each child is moved under a temporary parent before Destroy, because Destroy takes
            // effect only at the end of the frame. Without the move, childCount would not drop and
            // this loop would never end.
            while (scrollView.transform.childCount > 0)
            {
                Transform child = scrollView.transform.GetChild(0);
                child.parent = NGUIUtility.GetInstance().GetTemporary();
                Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// Handler for the zombie attack warning and the boss runway; it cancels whichever
    /// configuration is open.
    /// </summary>
    private void onZombieAttackBegan()
    {
        if (troopConfigurationManager != null)
        {
            troopConfigurationManager.CancelConfiguration();
        }
        if (sectorTroopConfigurationManager != null)
        {
            sectorTroopConfigurationManager.CancelConfiguration();
        }
    }

    /// <summary>
    /// Gets the type of the troop selection.
    /// </summary>
    /// <returns>The troop selection.</returns>
    public TroopType? GetTroopTypeSelection()
    {
        // Returns the troop type to preselect. During a troop unlock tutorial it is the type being
        // unlocked; otherwise it is the type in the slot with the fewest soldiers above zero. It
        // returns null when there is no configurator, no slots panel or no filled slot.
        if (troopConfigurationManager == null && sectorTroopConfigurationManager == null)
        {
            return null;
        }
        if (slotsPanel == null)
        {
            return null;
        }

        if (TutorialPanel.IsTutorial())
        {
            ITutorialLinearProvider tutorial = TutorialPanel.GetTutorialManager().RunningTutorial;
            if (tutorial != null)
            {
                if (tutorial.TutorialId == TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER)
                {
                    return TroopType.HUNTER;
                }
                else if (tutorial.TutorialId == TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK)
                {
                    return TroopType.LUMBERJACK;
                }
                else if (tutorial.TutorialId == TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH)
                {
                    return TroopType.BLACKSMITH;
                }
                else if (tutorial.TutorialId == TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER)
                {
                    return TroopType.ENGINEER;
                }
            }
        }


        // maxSlot ends up holding the slot with the smallest nonzero count, the earliest slot
        // winning ties. For example, counts 5, 0 and 3 in slots 0 to 2 select slot 2.
        ITroopConfigSlot maxSlot = null;

        for (int i = 0; i < slotsPanel.childCount; i++)
        {
            ITroopConfigSlot slot = null;
            if (troopConfigurationManager != null)
            {
                slot = troopConfigurationManager.GetSlotWithIndex(i);
            }
            else
            {
                // In sector mode every index reads the same single slot.
                slot = sectorTroopConfigurationManager.Slot;
            }
            if (slot == null)
            {
                continue;
            }

            if (slot.Unit == null)
            {
                continue;
            }
            if (slot.Unit.SoldiersCount == 0)
            {
                continue;
            }

            if (maxSlot != null)
            {
                if (slot.Unit.SoldiersCount < maxSlot.Unit.SoldiersCount)
                {
                    maxSlot = slot;
                }
            }
            else
            {
                maxSlot = slot;
            }
        }

        if (maxSlot != null)
        {
            return maxSlot.Unit.TroopType;
        }

        return null;
    }

    /// <summary>
    /// Raises the load troops event.
    /// </summary>
    private void OnLoadTroops()
    {
        // Existing widgets are destroyed first, so calling this again rebuilds the whole list.
        OnUnloadTroops();

        if (troopConfigurationManager == null && sectorTroopConfigurationManager == null)
        {
            return;
        }

        // Gets the troops.
        IEnumerator<ITroop> troopEnumerator;
        if (troopConfigurationManager != null)
        {
            troopEnumerator = troopConfigurationManager.AllTroops;
        }
        else
        {
            troopEnumerator = sectorTroopConfigurationManager.AllTroops;
        }
        // Computed once, before the loop, from the current slot contents.
        TroopType? troopType = GetTroopTypeSelection();

        // For each troop available to the faction, creates a corresponding troop UI
        while (troopEnumerator.MoveNext())
        {
            // Gets the troop.
            ITroop troop = troopEnumerator.Current;

            // Add Troop Widget.
            GameObject widgetTroop = Instantiate(Resources.Load("Prefabs/Troops/TroopUI")) as GameObject;
            // Each widget is parented under the scroll view, which OnUnloadTroops empties and
            // GetHighlightTransform searches.
            widgetTroop.transform.parent = scrollView.transform;
            widgetTroop.transform.localScale = Vector3.one;
            widgetTroop.transform.localPosition = Vector3.zero;

            TroopUI troopUI = widgetTroop.GetComponent<TroopUI>();
            troopUI.SetTroop(troop);

            if (mode == Mode.Sector)
            {
                // In sector mode each troop widget is also bound to the single sector slot.
                troopUI.SetSlot(sectorTroopConfigurationManager.Slot);
            }

            // Only unlocked troops become the default. A troop matching the preselected type
            // replaces the choice, otherwise the first unlocked troop is kept, and with nothing
            // unlocked the first widget is used.
            if (!troopUI.IsLocked())
            {
                if (troopType != null)
                {
                    if (troop.TroopType == troopType)
                    {
                        defaultSelectedItem = widgetTroop.transform.GetComponent<UIScrollViewMenuItem>();
                    }
                }
                if (defaultSelectedItem == null)
                {
                    defaultSelectedItem = widgetTroop.transform.GetComponent<UIScrollViewMenuItem>();
                }
            }
        }

        if (defaultSelectedItem == null && scrollView.transform.childCount > 0)
        {
            defaultSelectedItem = scrollView.transform.GetChild(0).GetComponent<UIScrollViewMenuItem>();
        }
    }

    /// <summary>
    /// Get the transform which needs to show up for current tutorial.
    /// </summary>
    public Transform GetTutorialTransform()
    {
        return tutorialTransform;
    }

    /// <summary>
    /// Raises the touch select next item event.
    /// </summary>
    public void OnTouchSelectNextItem(Transform transform)
    {
        // The touched transform is ignored; the menu simply steps to its next or previous item.
        scrollViewMenu.SelectNextItem();
    }

    /// <summary>
    /// Raises the touch select previous item event.
    /// </summary>
    public void OnTouchSelectPreviousItem(Transform transform)
    {
        scrollViewMenu.SelectPreviousItem();
    }

    /// <summary>
    /// Raises the load troop slots event.
    /// </summary>
    public void OnLoadTroopSlots()
    {
        if (troopConfigurationManager == null && sectorTroopConfigurationManager == null)
        {
            return;
        }

        // Binds each visible slot widget to the configurator slot of the same index. Hidden
        // widgets, such as slots 1 and up in sector mode, are skipped, and a widget with no slot
        // behind it is hidden.
        for (int i = 0; i < slotsPanel.childCount; i++)
        {
            Transform widgetTroopSlot = slotsPanel.GetChild(i);
            if (!widgetTroopSlot.gameObject.activeSelf)
            {
                continue;
            }

            ITroopConfigSlot slot = null;
            if (troopConfigurationManager != null)
            {
                slot = troopConfigurationManager.GetSlotWithIndex(i);
            }
            else
            {
                slot = sectorTroopConfigurationManager.Slot;
            }

            if (slot == null)
            {
                widgetTroopSlot.gameObject.SetActive(false);
                continue;
            }

            TroopSlotUI troopSlotUI = widgetTroopSlot.GetComponent<TroopSlotUI>();
            troopSlotUI.SetTroopConfigSlot(slot);
        }
    }

    /// <summary>
    /// Raises the dispose event.
    /// </summary>
    private void OnDisposeConfiguration()
    {
        if (shouldPassTerritoryOnQuit)
        {
            // The territory goes back to the map scene as scene data only when this scene was
            // opened with data.
            SceneManager.GetInstance().SetData(lastTerritory);
        }
        lastTerritory = null;
        SceneManager.GetInstance().LoadScene(SceneType.SceneTypeMap, false);
    }

    /// <summary>
    /// Raises the dispose sector event.
    /// </summary>
    private void OnDisposeConfigurationSector()
    {
        // The busy popup can still be up if the sector configuration is disposed before it became
        // ready.
        HidePopupBusy();
        if (shouldPassSectorOnQuit)
        {
            SceneManager.GetInstance().SetData(lastSector);
        }
        lastSector = null;
        SceneManager.GetInstance().LoadScene(SceneType.SceneTypeMap, false);
    }

    /// <summary>
    /// Raises the change state event.
    /// </summary>
    public override void OnChangeState(SceneState state)
    {
        // The camera and every box collider, inactive ones included, follow the active state, so a
        // scene that is not active neither renders nor takes touches.
        GetSceneCamera().enabled = (state == SceneState.SceneStateActive);

        // Sets all box collider as active / inactive.
        BoxCollider[] boxColliders = root.GetComponentsInChildren<BoxCollider>(true);
        foreach (BoxCollider collider in boxColliders)
        {
            collider.enabled = (state == SceneState.SceneStateActive);
        }
    }

    public void OnRefreshView()
    {
        // The listener is removed before OnActive runs again, so the now ready configurator takes
        // the normal path and the handler does not stay registered.
        sectorTroopConfigurationManager.RemoveEventListener("EVT_READY", OnRefreshView);
        HidePopupBusy();
        OnActive();
    }
    
    /// <summary>
    /// Raises the pause event.
    /// </summary>
    public override void OnPause()
    {
        base.OnPause();

        // Nothing more is done while the plugin is not ready.
        if( !Plugin.Instance.IsReady )
            return ;

        HeaderManager.GetInstance().Enable(false);

        MapLeftMenuUI.CloseAllSidePanels();
        BubbleManager.GetInstance().CloseAllBubbles();
        PopupManager.GetInstance().ClosePopupsWithCategory(Popup.Category.Default);

        // Only the visible one of the attack and reinforcement panels is paused; the sector panel
        // gets no pause call.
        if( attackPanel != null && attackPanel.gameObject.activeSelf)
        {
            attackPanel.OnPause();
        }
        else if(reinforcePanel != null && reinforcePanel.gameObject.activeSelf)
        {
            reinforcePanel.OnPause();
        }
    }

    /// <summary>
    /// Raises the deactive event.
    /// </summary>
    public override void OnDeactive() 
    {
        base.OnDeactive();

        // While the object is being destroyed, the map and the header quad are left as they are.
        if (!isDestroying)
        {
            Plugin.Instance.DispatchEventToController("EVT_CTR_ACTIVATE_DEACTIVATE_MAP", new MapActivationEvent(this, true, false));

            if (HeaderUI.FrameBufferQuadTransform != null)
            {
                HeaderUI.FrameBufferQuadTransform.gameObject.SetActive(true);
            }
        }

        LowQualityBackground.SetActive(false);
        HighQualityBackground.SetActive(false);

        HidePopupBusy();

        OnUnloadTroops();

        // Both flags are reset so the next activation decides again.
        shouldPassTerritoryOnQuit = false;
        shouldPassSectorOnQuit = false;

        if (zombieAttackProvider != null)
        {
            zombieAttackProvider.RemoveEventListener("EVT_ZOMBIE_WARNING_MODE_BEGAN", onZombieAttackBegan);
        }
        if (bossProvider != null)
        {
            bossProvider.RemoveEventListener("EVT_ZOMBIE_WARNING_MODE_BEGAN", onZombieAttackBegan);
        }

        // Each configurator loses its listeners before it is cancelled, so a dispose raised by the
        // cancel does not call back into this scene. The field is then set to null, so
        // OnWalletChanged and the troop queries return early.
        if (troopConfigurationManager != null)
        {
            if (troopConfigurationManager.Wallet != null)
            {
                troopConfigurationManager.Wallet.RemoveEventListener("EVT_WALLET_AMOUNT_CHANGED", OnWalletChanged);
            }
            troopConfigurationManager.RemoveEventListener("EVT_TROOP_CONF_DISPOSED", OnDisposeConfiguration);

            troopConfigurationManager.CancelConfiguration();
            troopConfigurationManager = null;
        }

        if (sectorTroopConfigurationManager != null)
        {
            if (sectorTroopConfigurationManager.Wallet != null)
            {
                sectorTroopConfigurationManager.Wallet.RemoveEventListener("EVT_WALLET_AMOUNT_CHANGED", OnWalletChanged);
            }
            sectorTroopConfigurationManager.RemoveEventListener("EVT_TROOP_CONF_DISPOSED", OnDisposeConfigurationSector);
            sectorTroopConfigurationManager.RemoveEventListener("EVT_READY", OnRefreshView);

            sectorTroopConfigurationManager.CancelConfiguration();
            sectorTroopConfigurationManager = null;
        }

        if (null != _commRoom)
        {
            _commRoom.RemoveEventListener("EVT_COMM_ROOM_DID_GO_TO_CURRENT_SCENE", OnRestoreCurrentScene);
        }

        // All slot widgets and the panel itself are hidden; OnActive shows them again.
        if (slotsPanel != null)
        {
            for (int i = 0; i < slotsPanel.childCount; i++)
            {
                slotsPanel.GetChild(i).gameObject.SetActive(false);
            }
            slotsPanel.gameObject.SetActive(false);
        }

        // Only the visible attack or reinforcement panel is deactivated.
        if (attackPanel != null && attackPanel.gameObject.activeSelf)
        {
            attackPanel.OnDeactivate();
        }
        else if (reinforcePanel != null && reinforcePanel.gameObject.activeSelf)
        {
            reinforcePanel.OnDeactivate();
        }

        PopupManager.GetInstance().RemoveListener(this);

        // Unregisters this scene as a tutorial provider and drops any pending delayed highlight
        // check from Update.
        TutorialPanel.RemoveProvider(this);

        CancelInvoke("OnCheckHighlight");
    }

    public void OnRestoreCurrentScene()
    {
        TutorialPanel.Check();
    }

    /// <summary>
    /// Shows the popup busy.
    /// </summary>
    private void ShowPopupBusy()
    {
        attackPanel.gameObject.SetActive(false);
        reinforcePanel.gameObject.SetActive(false);
        sectorPanel.gameObject.SetActive(false);
        // Any earlier busy popup is hidden first, so the field holds at most one.
        HidePopupBusy();
        popupBusy = PopupManager.GetInstance().CreatePopupBusy();
    }

    /// <summary>
    /// Hides the popup busy.
    /// </summary>
    private void HidePopupBusy()
    {
        if (popupBusy != null)
        {
            popupBusy.Hide();
            popupBusy = null;
        }
    }

    #region PopupListener implementation
    /// <summary>
    /// Raises the appear popup event.
    /// </summary>
    /// <param name="popup">Popup.</param>
    public void OnAppearPopup(Popup popup)
    {
        // Every popup appearing or disappearing reruns the tutorial check.
        TutorialPanel.Check();
    }

    /// <summary>
    /// Raises the disappear popup event.
    /// </summary>
    /// <param name="popup">Popup.</param>
    public void OnDisappearPopup(Popup popup)
    {
        TutorialPanel.Check();
    }
    #endregion

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    public override void OnDestroy()
    {
        // The flag is set before OnDeactive, so the shared teardown skips the map reactivation.
        // OnDeactive still removes every subscription before the base class destroys the scene.
        isDestroying = true;
        OnDeactive();

        base.OnDestroy();
    }
}
