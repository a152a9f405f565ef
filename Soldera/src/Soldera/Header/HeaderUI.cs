/*
 * Drives the game's top header bar: player name and level, daily influence-point progress,
 * owned-territory count, the zombie night attack countdown, the starter-pack pass timer, and five
 * currency gauges with their refill buttons. Awake caches what lives in the header's own hierarchy
 * (root, panel, cameras). _onPluginReady then resolves each service from the plugin, finds the
 * child widgets by name, subscribes to wallet, level, map, shop, tutorial and zombie-attack
 * events, and pushes the current state into the widgets. Load redraws every gauge; when called
 * before the plugin is ready, it is postponed through _shouldLoadOnPluginReady, and wallet changes
 * call back into it. Touch handlers forward taps to HeaderManager listeners or open popups and
 * contextual hints. OnDestroy removes the listeners added during setup.
 */
namespace SOLDERA.Header {
    using System;
    using System.Collections;
    using Com.NordeVo.Calls.Dto;
    using Com.NordeVo.Core;
    using Com.NordeVo.Core.Event;
    using Com.NordeVo.Localization;
    using Leaderboard.Grade;
    using HQ;
    using Influence;
    using Map;
    using Map.UI;
    using Map.Utils;
    using Soldera.PopupManagement;
    using Primitive;
    using Shop;
    using Tutorial;
    using Users;
    using Utility;
    using ZombieAttacks;
    using Map.Managers;
    using UnityEngine;
    using UI;
    using Boss;
    using Timer;
    using TutorialId = SOLDERA.Tutorial.TutorialId;
    using CurrencyType = Shop.CurrencyType;

	/// <summary>
	/// As a CorePluginScript it receives Awake, Start, _onPluginReady and OnDestroy in that
	/// lifecycle. As a TutorialPanelProvider it is registered with TutorialPanel from
	/// _onPluginReady until OnDestroy.
	/// </summary>
	public class HeaderUI : CorePluginScript, TutorialPanelProvider {
		private Transform root;
		private Plugin plugin;

		/// <summary>
		/// Static, so other code can reach the buffer camera through CameraBuffer without holding a
		/// HeaderUI. It is set in Awake and cleared in OnDestroy, so it reads null before the
		/// header wakes and after it is destroyed.
		/// </summary>
		private static Camera cameraBufferReference = null;
		public static Camera CameraBuffer { 
			get { return cameraBufferReference; } 
		}

		/// <summary>
		/// cameraDepth is the header camera's depth as read in Awake; RestoreDefaultCameraDepth
		/// writes it back to undo any later change to that camera's depth.
		/// </summary>
		private Camera cameraReference;
		private float cameraDepth;
		
		/// <summary>
		/// Container holds every widget found in _onPluginReady and is activated by Load.
		/// Background is forced to widget depth 0 in Awake.
		/// </summary>
		private Transform container;
		private Transform background;
		
		/// <summary>
		/// Player block: name label plus the XP child, which carries the level display and its bump
		/// animation.
		/// </summary>
		private Transform playerUI;
		private UILabel playerNameLabel;
		private Transform playerXP;
		private UIUserLevel playerUserLevel;
		private UIBumper playerXPBumper;
		
		/// <summary>
		/// The collapse panel groups influence points (left), the attack countdown and report badge
		/// (right) and the territory count (middle). It is only active once the linear tutorial is
		/// complete.
		/// </summary>
		private Transform collapsePanelUI;
		private Transform collapseLeftPanelUI;
		private Transform collapseRightPanelUI;
		private Transform collapseMiddlePanelUI;
		private UILabel attackWithinLabel;
		private UILabel attackWithinTimeLabel;
		private UILabel attackImminentLabel;
		private Transform playerIP;
		private UIWidget playerIPIcon;
		private UIBumper playerIPIconBumper;
		private UIProgression playerIPProgression;
		
		private UILabel territoryCountLabel;
		
		/// <summary>
		/// Strong currency has a sale badge but no refill button. The troop currency and the three
		/// construction currencies each have icon, bumper and refill button.
		/// </summary>
		private Transform strongCurrencyUI;
		private UIWidget strongCurrencyUIIcon;
		private UIBumper strongCurrencyUIIconBumper;
		private Transform strongCurrencyUISale;
		private UILabel strongCurrencyUISaleLabel;
		
		private Transform troopCurrencyUI;
		private UIWidget troopCurrencyUIIcon;
		private UIBumper troopCurrencyUIIconBumper;
		private UIButton troopCurrencyRefillButton;
		
		private Transform constructionCurrency1UI;
		private UIWidget constructionCurrency1UIIcon;
		private UIBumper constructionCurrency1UIIconBumper;
		private UIButton constructionCurrency1RefillButton;
		
		private Transform constructionCurrency2UI;
		private UIWidget constructionCurrency2UIIcon;
		private UIBumper constructionCurrency2UIIconBumper;
		private UIButton constructionCurrency2RefillButton;
		
		private Transform constructionCurrency3UI;
		private UIWidget constructionCurrency3UIIcon;
		private UIBumper constructionCurrency3UIIconBumper;
		private UIButton constructionCurrency3RefillButton;
        
        /// <summary>
        /// Pass widgets: the icon is visible only while a starter pack pass is held. Its bar and
        /// timer are driven by OnUpdateCountdown once per second.
        /// </summary>
        private GameObject passIcon;
        private UISprite progressBarPass;
        private UILabel timerText;

        /// <summary>
        /// Filled in _onPluginReady and null until then, which is why OnDestroy null-checks them
        /// before removing listeners.
        /// </summary>
        private IWallet wallet;
		private ILocalizer localizer;
		private IPlayingDayProvider influenceProvider;
		private IUserLevelProvider userLevelProvider;
		private IUserLogicProvider userLogicProvider;
		private IMapLogicProvider mapLogicProvider;
		private IGradeProvider gradeProvider;
        private IShopManager shopManager;

        private ZombieAttacks.IZombieAttackAggregator zombieAttackProvider;
        private ZombieAttacks.IZombieNightProvider zombieNightProvider;

        private GameObject reportZNA;
        /// <summary>
        /// Reused payload for the refill command. OnTouchBuyCurrencyButton stores the chosen
        /// currency type in it, and OnTouchYesPopupFillCurrency dispatches it. OnDestroy sets it to
        /// null.
        /// </summary>
        WalletEvent evt = new WalletEvent();
        IDateProvider dateProvider;

		/// <summary>
		/// The refill confirmation popup currently open, if any. Its Yes and No handlers and
		/// OnDestroy hide it and clear this field.
		/// </summary>
		private PopupFillCurrency popupFillCurrency;
		
		/// <summary>
		/// Set when Load is called before the plugin is ready. _onPluginReady checks it after all
		/// widgets and providers exist and runs the postponed Load.
		/// </summary>
		private bool _shouldLoadOnPluginReady = false;
        private UIRoot headerRoot;
        private UIPanel headerPanel;

        public override void Start() {
            base.Start();
        }

        /// <summary>
        /// False until the first Load finishes, so the first fill of each gauge and the level
        /// display jumps straight to its value. Every later Load and influence update animates.
        /// </summary>
        private bool animateProgression = false;

        /// <summary>
        /// Lazy provider lookup. The first read asks the plugin for the actor and caches it, so the
        /// plugin field must already be set by _onPluginReady before any of these getters is read.
        /// A null result is not cached and is requested again on the next read.
        /// </summary>
        private ITutorialLinearProvider __tutorialLinearProvider = null;
        private ITutorialLinearProvider _tutorialLinearProvider {
            get {
                if (__tutorialLinearProvider != null)
                    return __tutorialLinearProvider;
                return __tutorialLinearProvider = plugin.GetGameActor<ITutorialLinearProvider>();
            }
        }

        private IPlayingDayProvider __influenceProvider = null;
        private IPlayingDayProvider _influenceProvider {
            get {
                if (__influenceProvider != null)
                    return __influenceProvider;
                return __influenceProvider = plugin.GetGameActor<IPlayingDayProvider>();
            }
        }

        /// <summary>
        /// Unlike the neighbouring getters, this one goes through Plugin.Instance instead of the
        /// plugin field, so it does not depend on _onPluginReady having stored the plugin.
        /// </summary>
        private IZombieBossProvider _bossProvider;
        private IZombieBossProvider bossProvider {
            get {
                if (_bossProvider == null) {                    
                    _bossProvider = Plugin.Instance.GetGameActor<IZombieBossProvider>();
                }
                return _bossProvider;
            }
        }

        /// <summary>
        /// Requests the IZombieAttackGlobalManager actor and keeps it as the aggregator interface,
        /// the same actor type that _onPluginReady stores in zombieAttackProvider. The
        /// unseen-report listener is added and removed through this getter.
        /// </summary>
        private ZombieAttacks.IZombieAttackAggregator __zombieAttackProvider = null;
        private ZombieAttacks.IZombieAttackAggregator _zombieAttackProvider {
            get {
                if (__zombieAttackProvider != null)
                    return __zombieAttackProvider;
                return __zombieAttackProvider = plugin.GetGameActor<ZombieAttacks.IZombieAttackGlobalManager>();
            }
        }

        private IPromoPackProvider __promoPackProvider = null;
        private IPromoPackProvider _promoPackProvider {
            get {
                if (__promoPackProvider != null)
                    return __promoPackProvider;
                return __promoPackProvider = plugin.GetGameActor<IPromoPackProvider>();
            }
        }

        private IShopProvider __shopProvider = null;
        private IShopProvider _shopProvider {
            get {
                if (__shopProvider != null)
                    return __shopProvider;
                return __shopProvider = plugin.GetGameActor<IShopProvider>();
            }
        }

        /// <summary>
        /// First setup phase, run before the plugin is ready. It caches only the Container and
        /// Background children, the UIRoot, the UIPanel and both cameras. The panel depth set here
        /// becomes the base for the currency widget depths in _onPluginReady. Children named
        /// Container, Background, Camera and CameraBuffer must exist, since FindChild returns null
        /// for a missing name and the next call would then throw.
        /// </summary>
        public override void Awake() {
            base.Awake();

            root = gameObject.transform;
            container = root.FindChild("Container");
            background = root.FindChild("Background");
            background.GetComponent<UIWidget>().depth = 0;
            headerRoot = gameObject.GetComponent<UIRoot>();
            headerPanel = gameObject.GetComponent<UIPanel>();
            headerPanel.depth = ZZConstants.DEPTH_HEADER;
            
            cameraReference = root.FindChild("Camera").GetComponent<Camera>();
            cameraDepth = cameraReference.depth;

            cameraBufferReference = root.FindChild("CameraBuffer").GetComponent<Camera>();
			
			// Runs last, when CameraBuffer already returns the buffer camera found just above.
			QualityManager.UpdateFrameBufferComponent();
        }

        public static Transform FrameBufferQuadTransform { get; private set; }

        public UIRoot GetRoot() {
            return headerRoot;
        }

        public Camera GetCamera() {
            return cameraReference;
        }

        public Camera GetCameraBuffer() {
            return cameraBufferReference;
        }

        public void RestoreDefaultCameraDepth() {
            GetCamera().depth = cameraDepth;
        }

        /// <summary>
        /// Renders the header camera once into the given texture, then resets targetTexture to null
        /// so the camera draws to the screen again afterwards.
        /// </summary>
        public void GetSnapshot(RenderTexture target) {
            GetCamera().targetTexture = target;
            GetCamera().Render();
            GetCamera().targetTexture = null;
        }
        
        /// <summary>
        /// Second setup phase, run once the plugin's game actors are available. It finds every
        /// header widget below container by name, subscribes to the providers, then applies the
        /// current tutorial state, zombie countdown, any pending Load, unseen-report flag and
        /// refill colours. Order matters. The localizer must be set before labels are localized.
        /// dateProvider and shopManager must be set before SetPassCountdown. The wallet must be set
        /// before Load and OnRefillStateChanged read it.
        /// </summary>
        protected override void _onPluginReady() {
            base._onPluginReady();
            
            plugin = Plugin.Instance;
			
            localizer = plugin.GetGameActor<ILocalizer>();
			dateProvider = plugin.GetGameActor<IDateProvider> ();
			mapLogicProvider = plugin.GetGameActor<IMapLogicProvider>();
			mapLogicProvider.AddEventListener(MapEvent.EVT_MAP_OWNED_TERRITORIES_COUNT_CHANGED, OnOwnedTerritoriesChanged);
			userLogicProvider = plugin.GetGameActor<IUserLogicProvider>();
			// The name label is refreshed when a user name is created and on every Load.
			userLogicProvider.AddEventListener(UserLogicEvent.EVT_USER_CREATE_NAME_ON_SUCCESS, OnCreateUserName);
            
            playerUI = container.FindChild("PlayerUI");
            playerXP = playerUI.FindChild("XP");
            playerNameLabel = playerUI.FindChild("NameLabel").GetComponent<UILabel>();
            playerUserLevel = playerXP.GetComponent<UIUserLevel>();
            playerXPBumper = playerXP.GetComponent<UIBumper>();

            collapsePanelUI = container.FindChild("CollapsePanelUI");
            collapseLeftPanelUI = collapsePanelUI.FindChild("Left");
            collapseRightPanelUI = collapsePanelUI.FindChild("Right");
            collapseMiddlePanelUI = collapsePanelUI.FindChild("Middle");

            playerIP = collapseLeftPanelUI.FindChild("IP");
            playerIPIcon = playerIP.FindChild("Icon").GetComponent<UIWidget>();
            playerIPIconBumper = playerIPIcon.GetComponent<UIBumper>();
            playerIPProgression = playerIP.GetComponent<UIProgression>();
            
			// The imminent label starts hidden. onImminentAttackModeChanged, setNoNextAttack and
			// setZombieAttackCountdown then switch between it and the "attack within" label with
			// its Time child.
			Transform collapseRightContainerUI = this.collapseRightPanelUI.FindChild("Container");
			this.attackImminentLabel = collapseRightContainerUI.FindChild("AttackImminent").GetComponent<UILabel>();
			this.attackImminentLabel.gameObject.SetActive(false);
			this.attackWithinLabel = collapseRightContainerUI.FindChild("AttackWithin").GetComponent<UILabel>();
			this.attackWithinLabel.text = this.localizer.GetLocalizedText("LABEL_ZOMBIE_ATTACK_WITHIN", "Zombie attack within:");
			this.attackWithinTimeLabel = this.attackWithinLabel.transform.FindChild("Time").GetComponent<UILabel>();
            // Report badge. Its visibility follows HasUnseenAppliedReport, and OnTouchZNAReport
            // hides it when tapped. GetFocusTransform points the tutorial at its Container child.
            this.reportZNA = collapseRightContainerUI.FindChild("ReportContainer").gameObject;

            territoryCountLabel = collapseMiddlePanelUI.FindChild("TerritoryCount").GetComponent<UILabel>();

            strongCurrencyUI = container.FindChild("StrongCurrencyUI");
            strongCurrencyUIIcon = strongCurrencyUI.FindChild("Icon").GetComponent<UIWidget>();
            strongCurrencyUIIconBumper = strongCurrencyUIIcon.GetComponent<UIBumper>();
            // The sale badge text is localized once here; OnInAppPurchaseOnSaleChanged only
            // toggles and raises the badge.
            strongCurrencyUISale = strongCurrencyUI.FindChild("Sale");
            strongCurrencyUISaleLabel = strongCurrencyUISale.GetComponentInChildren<UILabel>();
            strongCurrencyUISaleLabel.text = localizer.GetLocalizedText("HEADER_SHOP_SALE_TITLE", "SALE!");
    

            troopCurrencyUI = container.FindChild("TroopCurrencyUI");
            troopCurrencyUIIcon = troopCurrencyUI.FindChild("Icon").GetComponent<UIWidget>();
            troopCurrencyUIIconBumper = troopCurrencyUIIcon.GetComponent<UIBumper>();

            // Each refill button is found by a child name that OnTouchBuyCurrencyButton later
            // matches against to pick the currency, so the two sets of names must stay in step.
            troopCurrencyRefillButton = troopCurrencyUI.FindChild("TroopCurrencyBuy").GetComponent<UIButton>();

            Transform constructionCurrenciesUI = container.FindChild("ConstructionCurrencies");

            constructionCurrency1UI = constructionCurrenciesUI.FindChild("ConstructionCurrency1UI");
            constructionCurrency1UIIcon = constructionCurrency1UI.FindChild("Icon").GetComponent<UIWidget>();
            constructionCurrency1UIIconBumper = constructionCurrency1UIIcon.GetComponent<UIBumper>();

            constructionCurrency1RefillButton = constructionCurrency1UI.FindChild("ConstructionCurrency1Buy").GetComponent<UIButton>();

            constructionCurrency2UI = constructionCurrenciesUI.FindChild("ConstructionCurrency2UI");
            constructionCurrency2UIIcon = constructionCurrency2UI.FindChild("Icon").GetComponent<UIWidget>();
            constructionCurrency2UIIconBumper = constructionCurrency2UIIcon.GetComponent<UIBumper>();

            constructionCurrency2RefillButton = constructionCurrency2UI.FindChild("ConstructionCurrency2Buy").GetComponent<UIButton>();

            constructionCurrency3UI = constructionCurrenciesUI.FindChild("ConstructionCurrency3UI");
            constructionCurrency3UIIcon = constructionCurrency3UI.FindChild("Icon").GetComponent<UIWidget>();
            constructionCurrency3UIIconBumper = constructionCurrency3UIIcon.GetComponent<UIBumper>();

            constructionCurrency3RefillButton = constructionCurrency3UI.FindChild("ConstructionCurrency3Buy").GetComponent<UIButton>();
            
            // Each of the four refillable gauges is passed the header panel depth plus one. The
            // strong currency gauge is not included.
            NGUIUtility.GetInstance().AdjustWidgetDepths(constructionCurrency3UI.gameObject, this.headerPanel.depth + 1);
            NGUIUtility.GetInstance().AdjustWidgetDepths(constructionCurrency2UI.gameObject, this.headerPanel.depth + 1);
            NGUIUtility.GetInstance().AdjustWidgetDepths(constructionCurrency1UI.gameObject, this.headerPanel.depth + 1);
            NGUIUtility.GetInstance().AdjustWidgetDepths(troopCurrencyUI.gameObject, this.headerPanel.depth + 1);

            // The icon shows only while the shop manager reports a pass. The bar starts empty and
            // the timer blank until SetPassCountdown's first update fills them. Both the bought
            // and already-owned events go to OnBoughtStarterPack, so either one re-evaluates the
            // icon.
            shopManager = plugin.GetGameActor<IShopManager>();
            passIcon = container.FindChild("PassIcon").gameObject;
            bool hasPass = shopManager.HasStarterPackPass;
            passIcon.SetActive(hasPass);
            _promoPackProvider.AddEventListener(TransactionEvent.EVT_STARTER_PACK_BOUGHT, OnBoughtStarterPack);
            _promoPackProvider.AddEventListener(TransactionEvent.EVT_STARTER_ALREADY_HAS_STARTER_PACK, OnBoughtStarterPack);
            _promoPackProvider.AddEventListener(TransactionEvent.EVT_STARTER_PACK_PASS_ENDED, OnEndStarterPackPass);
            UnityEngine.Transform progressBarTransform = passIcon.transform.FindChild("ProgressBar");
            progressBarPass = progressBarTransform.FindChild("Foreground").GetComponent<UISprite>();
            progressBarPass.fillAmount = 0f;
            timerText = progressBarTransform.FindChild("Timer").GetComponent<UILabel>();
            timerText.text = string.Empty;
            SetPassCountdown(hasPass);

            // Amount, max and lock changes redraw the whole header through Load. Refillable-state
            // changes only recolour the refill buttons.
            wallet = plugin.GetGameActor<IWalletProvider>().Wallet;
            wallet.AddEventListener(WalletEvent.EVT_WALLET_AMOUNT_CHANGED, OnWalletChanged);
            wallet.AddEventListener(WalletEvent.EVT_WALLET_MAX_AMOUNT_CHANGED, OnWalletChanged);
            wallet.AddEventListener(WalletEvent.EVT_WALLET_LOCK_STATE_CHANGED, OnWalletChanged);
            wallet.AddEventListener(WalletEvent.EVT_WALLET_REFILLABLE_STATE_CHANGED, OnRefillStateChanged);

            // The same actor type is also available through the lazy _influenceProvider, which
            // OnTouchIP reads.
            influenceProvider = plugin.GetGameActor<IPlayingDayProvider>();
            influenceProvider.AddEventListener(PlayingDayEvent.EVT_PLAYING_DAY_IP_CHANGED, OnInfluencePointsChanged);

            userLevelProvider = plugin.GetGameActor<IUserLevelProvider>();
            userLevelProvider.AddEventListener(UserLevelEvent.EVT_USER_XP_UP, OnUserXPChanged);
            userLevelProvider.AddEventListener(UserLevelEvent.EVT_USER_LEVEL_UP, OnUserLevelChanged);

            gradeProvider = plugin.GetGameActor<IGradeProvider>();
            gradeProvider.AddEventListener(GradeEvent.EVT_GRADE_CHANGED, OnGradeChanged);
			
			// Night attack events come from the night provider reached through the global manager.
			// "Has next attack changed" and "countdown ready" share one handler that rebuilds the
			// countdown display from the provider's current flags.
			zombieAttackProvider = plugin.GetGameActor<ZombieAttacks.IZombieAttackGlobalManager>();
			zombieNightProvider = zombieAttackProvider.NightAttackProvider;
			zombieNightProvider.AddEventListener(ZombieAttackEvent.EVT_ZOMBIE_ATTACK_IS_IN_IMMINENT_ATTACK_CHANGED, onImminentAttackModeChanged);
			zombieNightProvider.AddEventListener(ZombieAttackEvent.EVT_ZOMBIE_ATTACK_HAS_NEXT_ATTACK_CHANGED, onZombieAttackCountownReady);
			zombieNightProvider.AddEventListener(ZombieAttackEvent.EVT_ZOMBIE_ATTACK_ATTACK_COUNTDOWN_READY, onZombieAttackCountownReady);

            // The event name comes from InAppPurchaseEvent while the listener is attached to
            // _shopProvider. The same pair is used for removal in OnDestroy.
            _shopProvider.AddEventListener(InAppPurchaseEvent.EVT_INAPPPURCHASE_ON_SALE_CHANGED, OnInAppPurchaseOnSaleChanged);

            _tutorialLinearProvider.AddEventListener(TutorialEvent.EVT_TUTO_LINEAR_ON_STEP_CHANGED, _checkLinearTuto);

            // The tutorial and countdown state are applied now, so the header does not wait for
            // the first event to show them.
            _checkLinearTuto();

            this.onZombieAttackCountownReady();
			
			// Runs a Load that was requested before the plugin was ready. Otherwise the gauges
			// stay unfilled until something calls Load or the wallet changes.
			if(_shouldLoadOnPluginReady) {
				Load();
			}

            // Registers for the tutorial hint queries answered by the TutorialPanelProvider
            // methods at the end of the class; OnDestroy removes the registration.
            TutorialPanel.AddProvider(this);
            this._zombieAttackProvider.AddEventListener(ZombieAttackEvent.EVT_ZOMBIE_ATTACK_HAS_UNSEEN_APPLYIED_REPORT_CHANGED, this.onHasUnseenApplyiedReport);
            onHasUnseenApplyiedReport();

            // Passes null because OnRefillStateChanged ignores its event data and reads the wallet
            // directly.
            OnRefillStateChanged(null);
        }

        /// <summary>
        /// Does nothing when hasPass is false or the shop manager has no starter pack. Otherwise,
        /// on first use it creates the pack's pass countdown, running from dateProvider's safe UTC
        /// now to StarterPackPassEndTimestampUtc converted to a UTC date. It then attaches
        /// OnUpdateCountdown for one-second ticks and calls it once so the bar and timer appear
        /// immediately. The explicit cast requires shopManager.StarterPack to be a StarterPack
        /// instance.
        /// </summary>
        private void SetPassCountdown(bool hasPass) {
            if (hasPass) {
                StarterPack pack = (StarterPack)shopManager.StarterPack;
                if (pack != null) {
                    if (pack.StarterPackPassCountdown == null)
                        pack.StartCountdownPass(dateProvider.SafeNowUTC, DateUtils.DateUTCFromTimestamp(shopManager.StarterPackPassEndTimestampUtc));
                    pack.StarterPackPassCountdown.AddTickListener(OnUpdateCountdown, TickInterval.SECOND_1);
                    OnUpdateCountdown(pack.StarterPackPassCountdown);
                }
            }
        }

        /// <summary>
        /// Re-reads HasStarterPackPass rather than trusting the event, so an event that leaves no
        /// pass hides the icon and starts no countdown.
        /// </summary>
        private void OnBoughtStarterPack() {
            bool hasPass = shopManager.HasStarterPackPass;
            passIcon.SetActive(hasPass);
            SetPassCountdown(hasPass);
        }

        /// <summary>
        /// The timer text uses the remaining time truncated to whole seconds. The bar shows the
        /// elapsed share of the pass length, which is ScoutTimePassLengthHours × 3600 seconds.
        /// Example: a 24-hour pass is 86400 s; with 21600 s left, fillAmount = 1 − 21600 / 86400 =
        /// 0.75.
        /// </summary>
        private void OnUpdateCountdown(Countdown countdown) {
            TimeSpan timeSpanToEnd = DateUtils.GetSecondsToTimeSpan((int)countdown.GetTimeSpanToEnd().TotalSeconds);
            float passTimeLength = shopManager.ScoutTimePassLengthHours * 3600;
            timerText.text = dateProvider.GetTimeSpanToLocalizedShortString(timeSpanToEnd);
            progressBarPass.fillAmount = (float)(1f - countdown.GetTimeSpanToEnd().TotalSeconds / passTimeLength);
        }

        /// <summary>
        /// Stops the one-second updates before hiding the icon. Each link of the chain is
        /// null-checked because the pack or its countdown may never have been created if no pass
        /// was held.
        /// </summary>
        private void OnEndStarterPackPass() {
            if (shopManager != null
                && shopManager.StarterPack != null
                && shopManager.StarterPack.StarterPackPassCountdown != null) {
                shopManager.StarterPack.StarterPackPassCountdown.RemoveTickListener(OnUpdateCountdown);
            }

            passIcon.SetActive(false);
        }

        /// <summary>
        /// Any amount, max or lock change triggers a full Load, so every gauge and the player block
        /// are redrawn, not only the currency that changed.
        /// </summary>
        private void OnWalletChanged() {
			Load();
        }

        /// <summary>
        /// Animates only after the first Load has run, through animateProgression.
        /// </summary>
        private void OnInfluencePointsChanged() {
			playerIPProgression.SetValue(influenceProvider.RunningDailyInfluencePoints, animateProgression);
        }

        private void OnOwnedTerritoriesChanged() {
			territoryCountLabel.text = mapLogicProvider.OwnedTerritoriesCount.ToString();
        }

        /// <summary>
        /// Clears the label while the user has no name. Load calls this too, so the name is
        /// refreshed on every redraw.
        /// </summary>
        private void OnCreateUserName() {
			playerNameLabel.text = userLogicProvider.HasUserName ? userLogicProvider.UserName : string.Empty; 
        }

        private void OnGradeChanged() {
        }
		
		/// <summary>
		/// Starts by switching to the single imminent label, then chooses its content. In imminent
		/// or warning mode it shows the localized IMMINENT text. With no next attack,
		/// setNoNextAttack shows "-". Otherwise it shows the countdown if one exists. Imminent mode
		/// is already handled by the first branch, so a null countdown is the only case that leaves
		/// the imminent label visible with its previous text.
		/// </summary>
		private void onImminentAttackModeChanged() {
			this.attackImminentLabel.gameObject.SetActive(true);
			this.attackWithinTimeLabel.gameObject.SetActive(false);
			this.attackWithinLabel.gameObject.SetActive(false);
			if(this.zombieNightProvider.IsInImminentAttackMode || this.zombieAttackProvider.IsInWarningMode) {
				this.attackImminentLabel.text = this.localizer.GetLocalizedText("LABEL_IMMINENT", "IMMINENT");
			} else if(!this.zombieNightProvider.HasNextNightAttack) {
                this.setNoNextAttack();
			} else {
                Countdown countdown = this.zombieNightProvider.ZombieNightAttackCountdown;
                if(countdown != null && !this.zombieNightProvider.IsInImminentAttackMode) {
                    this.setZombieAttackCountdown(countdown);
                }
            }
		}

        /// <summary>
        /// Same label switch as the imminent case, with "-" as the text.
        /// </summary>
        private void setNoNextAttack() {
            this.attackImminentLabel.gameObject.SetActive(true);
            this.attackWithinTimeLabel.gameObject.SetActive(false);
            this.attackWithinLabel.gameObject.SetActive(false);
            this.attackImminentLabel.text = "-";
        }

        /// <summary>
        /// Adds the tick listener on every call; the countdown keeps it once. OnDestroy removes it
        /// from the current countdown.
        /// </summary>
        private void setZombieAttackCountdown(Timer.Countdown countdown) {
            // Shows the "attack within" label and its time child and hides the imminent label. The
            // direct call fills the time text without waiting a second for the first tick.
            this.attackImminentLabel.gameObject.SetActive(false);
            this.attackWithinTimeLabel.gameObject.SetActive(true);
            this.attackWithinLabel.gameObject.SetActive(true);
            countdown.AddTickListener(this.onUpdateZombieAttackTimer, Timer.TickInterval.SECOND_1);
            this.onUpdateZombieAttackTimer(countdown);
        }

		/// <summary>
		/// Handles both the "has next attack changed" and "countdown ready" events, and is called
		/// once from _onPluginReady. With no next attack it shows "-". With a countdown outside
		/// imminent mode it shows the timer. In every other case it hands over to
		/// onImminentAttackModeChanged, which re-checks the flags itself.
		/// </summary>
		private void onZombieAttackCountownReady() {
            if(!this.zombieNightProvider.HasNextNightAttack) {
                this.setNoNextAttack();
            } else {
                Timer.Countdown countdown = this.zombieNightProvider.ZombieNightAttackCountdown;
                if(countdown != null && !this.zombieNightProvider.IsInImminentAttackMode) {
                    this.setZombieAttackCountdown(countdown);
                } else {
                    this.onImminentAttackModeChanged();
                }
            }
		}
		
		/// <summary>
		/// Remaining seconds are truncated to an int before formatting. For example, 3725.9 s
		/// becomes 3725 s, that is 1 h 2 min 5 s. It uses the non-short localized format, while the
		/// pass timer uses the short one.
		/// </summary>
		private void onUpdateZombieAttackTimer(Timer.Countdown countdown) {
			double diffSec = countdown.GetTimeSpanToEnd().TotalSeconds;
			TimeSpan timeSpanToEnd = DateUtils.GetSecondsToTimeSpan((int)diffSec);
			this.attackWithinTimeLabel.text = this.dateProvider.GetTimeSpanToLocalizedString(timeSpanToEnd);
		}
		
        /// <summary>
        /// Ignores data that is not a UserLevelEvent. Calls ChangeUserLevel without the animate
        /// flag, unlike Load, which passes animateProgression.
        /// </summary>
        private void OnUserXPChanged(IEventData data) {
            UserLevelEvent userLevelEvent = data as UserLevelEvent;
            if (userLevelEvent != null) {
                playerUserLevel.ChangeUserLevel(userLevelEvent.CurrentLevel);
            }
        }

        private void OnUserLevelChanged(IEventData data) {
        }
		
		/// <summary>
		/// Shows the SALE badge on the strong currency gauge while any product is on sale. Each
		/// time the badge is shown, it and its label are brought forward in NGUI draw order.
		/// </summary>
		private void OnInAppPurchaseOnSaleChanged() {           
            bool hasProductsOnSale = _shopProvider.IsProductsOnSale;
            strongCurrencyUISale.gameObject.SetActive(hasProductsOnSale);

            if (strongCurrencyUISale.gameObject.activeSelf) {
                NGUITools.BringForward(strongCurrencyUISale.gameObject);
                NGUITools.BringForward(strongCurrencyUISaleLabel.gameObject);
            }
		}

        /// <summary>
        /// Full redraw of the header. Called before the plugin is ready, it only records the
        /// request and returns, because the wallet and widgets are not set yet. Otherwise it shows
        /// the container and refreshes name, level, influence points and territory count. It fills
        /// each of the four lockable gauges, or hides it when its currency is locked, sets the
        /// strong currency amount, refreshes the sale badge, realigns the construction row and
        /// finally enables animation for later redraws.
        /// </summary>
        public void Load() {
            if (!_isPluginReady) {
                _shouldLoadOnPluginReady = true;
                return;
            }
            _shouldLoadOnPluginReady = false;

            container.gameObject.SetActive(true);
            
            // The items are used below without null checks, so all five currency types must exist
            // in the wallet.
            IWalletItem walletStrongCurrency = wallet.GetItem(CurrencyType.STRONG_CURRENCY);
            IWalletItem walletTroopCurrency = wallet.GetItem(CurrencyType.TROOP_CURRENCY);
            IWalletItem walletConstructionCurrency1 = wallet.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_1);
            IWalletItem walletConstructionCurrency2 = wallet.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_2);
            IWalletItem walletConstructionCurrency3 = wallet.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_3);

			OnCreateUserName();

			IUserLevel level = userLevelProvider.CurrentLevel;
			playerUserLevel.ChangeUserLevel(level, animateProgression);
            
			OnInfluencePointsChanged();
			OnOwnedTerritoriesChanged();
			
			OnGradeChanged();
			
			// Lockable gauges, here and in the three blocks that follow: the max is applied before
			// the value, so with 40 of 100 the gauge gets max 100 and then value 40. A locked
			// currency only hides its gauge.
			if (!walletConstructionCurrency3.IsLocked) {
				float amount = walletConstructionCurrency3.Amount;
				float amountMax = walletConstructionCurrency3.MaxAmount;

				UIProgression progression = constructionCurrency3UI.GetComponent<UIProgression>();

				progression.SetMaxValue(amountMax);
				progression.SetValue(amount, animateProgression);

				constructionCurrency3UI.gameObject.SetActive(true);
			} else {
				constructionCurrency3UI.gameObject.SetActive(false);
			}
			
			if (!walletConstructionCurrency2.IsLocked) {
				float amount = walletConstructionCurrency2.Amount;
				float amountMax = walletConstructionCurrency2.MaxAmount;

                
                constructionCurrency2UI.gameObject.SetActive(true);

				UIProgression progression = constructionCurrency2UI.GetComponent<UIProgression>();

				progression.SetMaxValue(amountMax);
				progression.SetValue(amount, animateProgression);
                constructionCurrency2UI.gameObject.SetActive(true);
            }
            else {
				constructionCurrency2UI.gameObject.SetActive(false);
			}

			if (!walletConstructionCurrency1.IsLocked) {
				float amount = walletConstructionCurrency1.Amount;
				float amountMax = walletConstructionCurrency1.MaxAmount;

				constructionCurrency1UI.gameObject.SetActive(true);

				UIProgression progression = constructionCurrency1UI.GetComponent<UIProgression>();

				progression.SetMaxValue(amountMax);
				progression.SetValue(amount, animateProgression);

				constructionCurrency1UI.gameObject.SetActive(true);
			} else {
				constructionCurrency1UI.gameObject.SetActive(false);
			}
			
            if (!walletTroopCurrency.IsLocked) {
				float amount = walletTroopCurrency.Amount;
				float amountMax = walletTroopCurrency.MaxAmount;
				
				troopCurrencyUI.gameObject.SetActive(true);

				UIProgression progression = troopCurrencyUI.GetComponent<UIProgression>();

				progression.SetMaxValue(amountMax);
				progression.SetValue(amount, animateProgression);
				
				troopCurrencyUI.gameObject.SetActive(true);
			} else {
				troopCurrencyUI.gameObject.SetActive(false);
			}

			// Strong currency only gets its value: no max is set and it has no lock check, so it
			// is never hidden here.
			UIProgression progression4 = strongCurrencyUI.GetComponent<UIProgression>();
			progression4.SetValue(walletStrongCurrency.Amount, animateProgression);

            OnInAppPurchaseOnSaleChanged();

            // Align runs after all the SetActive calls above, so it sees the final set of visible
            // construction gauges.
            Transform constructionCurrenciesUI = container.FindChild("ConstructionCurrencies");

            UIAlignContent alignContent = constructionCurrenciesUI.GetComponent<UIAlignContent>();
            alignContent.Align();
			
			// From here on, every Load and influence update animates.
			animateProgression = true;
		}

        /// <summary>
        /// Keeps the collapse panel (influence points, territory count, attack countdown) hidden
        /// until the linear tutorial is complete. It runs again on every tutorial step change.
        /// </summary>
        private void _checkLinearTuto() {
            collapsePanelUI.gameObject.SetActive(_tutorialLinearProvider.LinearIsComplete);
        }

        /// <summary>
        /// Ignored in zombie warning mode. Otherwise every non-null listener registered with
        /// HeaderManager gets OnTouchHeaderPlayer. The transform argument is not read.
        /// </summary>
        public void OnTouchPlayerButton(Transform transform) {

            if(this.zombieAttackProvider.IsInWarningMode) {
                return;
            }

            ArrayList listeners = HeaderManager.GetInstance().GetListeners();
			
			foreach (HeaderListener listener in listeners) {
				if (listener != null) {
					listener.OnTouchHeaderPlayer();
				}
			}
        }

        /// <summary>
        /// Blocked in warning mode and while a map UI exists but is disabled. The tapped transform
        /// is compared by reference with the five gauge roots to find the wallet item. A transform
        /// matching none of them passes a null item to each listener.
        /// </summary>
        public void OnTouchCurrencyButton(Transform transform) {
            if (this.zombieAttackProvider.IsInWarningMode) {
                return;
            }

            MapUI mapUI = MapManagerProvider.MapUIManager;
            if (mapUI != null && !mapUI.EnableMapUI) {
                return;
            }
            ArrayList listeners = HeaderManager.GetInstance().GetListeners();

			foreach (HeaderListener listener in listeners) {
				if (listener != null) {
                    IWalletItem item = null;
                    if (transform == strongCurrencyUI) {
                        item = wallet.GetItem(CurrencyType.STRONG_CURRENCY);
                    }
                    else if (transform == troopCurrencyUI) {
                        item = wallet.GetItem(CurrencyType.TROOP_CURRENCY);
                    }
                    else if (transform == constructionCurrency1UI) {
                        item = wallet.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_1);
                    }
                    else if (transform == constructionCurrency2UI) {
                        item = wallet.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_2);
                    }
                    else if (transform == constructionCurrency3UI) {
                        item = wallet.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_3);
                    }

                    listener.OnTouchHeaderCurreny(item);
				}
			}
        }

        /// <summary>
        /// Tints each refill button white when its currency can be refilled and grey otherwise. All
        /// four NGUI state colours are set together, so the tint stays the same whether idle,
        /// hovered, pressed or disabled. Only the colour changes: the button still responds, and
        /// OnTouchBuyCurrencyButton checks IsRefillable again. Strong currency has no refill button
        /// and is not handled.
        /// </summary>
        private void OnRefillStateChanged(IEventData data) {
            IWalletItem walletItem = null;

            walletItem = wallet.GetItem(CurrencyType.TROOP_CURRENCY);
            if (walletItem != null) {
                if (walletItem.IsRefillable) {
                    troopCurrencyRefillButton.defaultColor = Color.white;
                    troopCurrencyRefillButton.hover = Color.white;
                    troopCurrencyRefillButton.pressed = Color.white;
                    troopCurrencyRefillButton.disabledColor = Color.white;
                }
                else {
                    troopCurrencyRefillButton.defaultColor = Color.grey;
                    troopCurrencyRefillButton.hover = Color.grey;
                    troopCurrencyRefillButton.pressed = Color.grey;
                    troopCurrencyRefillButton.disabledColor = Color.grey;
                }
            }

            walletItem = wallet.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_1);
            if (walletItem != null) {
                if (walletItem.IsRefillable) {
                    constructionCurrency1RefillButton.defaultColor = Color.white;
                    constructionCurrency1RefillButton.hover = Color.white;
                    constructionCurrency1RefillButton.pressed = Color.white;
                    constructionCurrency1RefillButton.disabledColor = Color.white;
                }
                else {
                    constructionCurrency1RefillButton.defaultColor = Color.grey;
                    constructionCurrency1RefillButton.hover = Color.grey;
                    constructionCurrency1RefillButton.pressed = Color.grey;
                    constructionCurrency1RefillButton.disabledColor = Color.grey;
                }
            }

            walletItem = wallet.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_2);
            if (walletItem != null) {
                if (walletItem.IsRefillable) {
                    constructionCurrency2RefillButton.defaultColor = Color.white;
                    constructionCurrency2RefillButton.hover = Color.white;
                    constructionCurrency2RefillButton.pressed = Color.white;
                    constructionCurrency2RefillButton.disabledColor = Color.white;
                }
                else {
                    constructionCurrency2RefillButton.defaultColor = Color.grey;
                    constructionCurrency2RefillButton.hover = Color.grey;
                    constructionCurrency2RefillButton.pressed = Color.grey;
                    constructionCurrency2RefillButton.disabledColor = Color.grey;
                }
            }

            walletItem = wallet.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_3);
            if (walletItem != null) {
                if (walletItem.IsRefillable) {
                    constructionCurrency3RefillButton.defaultColor = Color.white;
                    constructionCurrency3RefillButton.hover = Color.white;
                    constructionCurrency3RefillButton.pressed = Color.white;
                    constructionCurrency3RefillButton.disabledColor = Color.white;
                }
                else {
                    constructionCurrency3RefillButton.defaultColor = Color.grey;
                    constructionCurrency3RefillButton.hover = Color.grey;
                    constructionCurrency3RefillButton.pressed = Color.grey;
                    constructionCurrency3RefillButton.disabledColor = Color.grey;
                }
            }
        }

        /// <summary>
        /// Guards run in order: warning mode, a disabled map UI, then any PopupShop already in the
        /// scene. In the HQ scene it then neutralizes the tile layer and unloads the contextual
        /// menu before going on.
        /// </summary>
        public void OnTouchBuyCurrencyButton(Transform transform) {
            if (this.zombieAttackProvider.IsInWarningMode) {
                return;
            }

            MapUI mapUI = MapManagerProvider.MapUIManager;
            if (mapUI != null && !mapUI.EnableMapUI) {
                return;
            }

            Popup popupShop = FindObjectOfType(typeof(PopupShop)) as PopupShop;

            if (popupShop != null) {
                return;
            }

            if (SceneManager.GetInstance().GetCurrentScene() == SceneType.SceneTypeHQ) {
                HQUI hq = FindObjectOfType(typeof(HQUI)) as HQUI;
                hq.GetTileLayer().Neutralize();
                hq.UnloadContextualMenu();
            }

            CurrencyType type = CurrencyType.NONE;
            // The currency is chosen by the tapped object's name, which must equal one of the four
            // child names looked up in _onPluginReady. Any other name leaves NONE.
            switch (transform.gameObject.name)
            {
                case "TroopCurrencyBuy":
                    type = CurrencyType.TROOP_CURRENCY;
                    break;
                case "ConstructionCurrency1Buy":
                    type = CurrencyType.CONSTRUCTION_CURRENCY_1;
                    break;
                case "ConstructionCurrency2Buy":
                    type = CurrencyType.CONSTRUCTION_CURRENCY_2;
                    break;
                case "ConstructionCurrency3Buy":
                    type = CurrencyType.CONSTRUCTION_CURRENCY_3;
                    break;
                default:
                    break;
            }

            // A currency that is not refillable gets a toast with its title lower-cased into the
            // message. Otherwise the type is stored in evt for the Yes handler and the fill popup
            // is opened. A null item does nothing.
            IWalletItem walletItem = null;
            walletItem = wallet.GetItem(type);
            if (walletItem != null) {
                if (!walletItem.IsRefillable) {
                    ToastManager.GetInstance().CreateToast(
                        localizer.GetLocalizedText("TOAST_MESSAGE_CURRENCY_STOCK_FULL", new string[] { walletItem.CurrencyDescription.Title.ToLower() }, "Your {0} storage is full.")
                    );
                }
                else {
                    evt.CurrencyType = type;
                    popupFillCurrency = PopupManager.GetInstance().CreatePopupFillCurrency(type);
                    popupFillCurrency.OnNo = OnTouchNoPopupFillCurrency;
                    popupFillCurrency.OnYes = OnTouchYesPopupFillCurrency;
                }
            }
        }

        /// <summary>
        /// Closes the popup without refilling. The type left in evt is overwritten on the next buy
        /// tap.
        /// </summary>
        private void OnTouchNoPopupFillCurrency(Popup popup) {
            popupFillCurrency.Hide();
            popupFillCurrency = null;

        }

        /// <summary>
        /// Sends the refill command to the controller with evt, which carries the type chosen in
        /// OnTouchBuyCurrencyButton, then closes the popup.
        /// </summary>
        private void OnTouchYesPopupFillCurrency(Popup popup) {
            
			plugin.DispatchEventToController(WalletEvent.EVT_CMD_WALLET_REFILL_WALLET_ITEM, evt);
            popupFillCurrency.Hide();
            popupFillCurrency = null;
        }

		/// <summary>
		/// Uses the same guards and HQ clean-up as OnTouchBuyCurrencyButton, but opens the full
		/// shop instead of a fill popup, then calls HeaderManager.BringCameraForward once the shop
		/// exists.
		/// </summary>
		public void OnTouchBuyStrongCurrencyButton(Transform transform) {
            if (this.zombieAttackProvider.IsInWarningMode) {
                return;
            }

            MapUI mapUI = MapManagerProvider.MapUIManager;
            if (mapUI != null && !mapUI.EnableMapUI) {
                return;
            }

            Popup popupShop = FindObjectOfType(typeof(PopupShop)) as PopupShop;

            if (popupShop != null) {
                return;
            }

            if (SceneManager.GetInstance().GetCurrentScene() == SceneType.SceneTypeHQ) {
                HQUI hq = FindObjectOfType(typeof(HQUI)) as HQUI;
                hq.GetTileLayer().Neutralize();
                hq.UnloadContextualMenu();
            }
            
            PopupManager.GetInstance().CreatePopupShop();
			
            HeaderManager.GetInstance().BringCameraForward();
		}

        public UIWidget GetXPIcon() {
            return playerXP.GetComponent<UIWidget>();
        }

        public UIWidget GetInfluencePointsIcon() {
            return playerIPIcon;
        }

        /// <summary>
        /// Returns null for any type other than the five listed, including NONE.
        /// </summary>
        public UIWidget GetCurrencyIcon(CurrencyType currencyType) {
            if (currencyType == CurrencyType.STRONG_CURRENCY) {
                return strongCurrencyUIIcon;
            }
            if (currencyType == CurrencyType.TROOP_CURRENCY) {
                return troopCurrencyUIIcon;
            }
            if (currencyType == CurrencyType.CONSTRUCTION_CURRENCY_1) {
                return constructionCurrency1UIIcon;
            }
            if (currencyType == CurrencyType.CONSTRUCTION_CURRENCY_2) {
                return constructionCurrency2UIIcon;
            }
            if (currencyType == CurrencyType.CONSTRUCTION_CURRENCY_3) {
                return constructionCurrency3UIIcon;
            }
            return null;
        }

        public void BumpXPIcon() {
            playerXPBumper.Bump();
        }

        public void BumpInfluencePointsIcon() {
            playerIPIconBumper.Bump();
        }

        /// <summary>
        /// Does nothing for a type without a gauge, since the bumper then stays null.
        /// </summary>
        public void BumpCurrency(CurrencyType currencyType) {
            UIBumper uiBumper = null;
            if (currencyType == CurrencyType.STRONG_CURRENCY) {
                uiBumper = strongCurrencyUIIconBumper;
            }
            else if (currencyType == CurrencyType.TROOP_CURRENCY) {
                uiBumper = troopCurrencyUIIconBumper;
            }
            else if (currencyType == CurrencyType.CONSTRUCTION_CURRENCY_1) {
                uiBumper = constructionCurrency1UIIconBumper;
            }
            else if (currencyType == CurrencyType.CONSTRUCTION_CURRENCY_2) {
                uiBumper = constructionCurrency2UIIconBumper;
            }
            else if (currencyType == CurrencyType.CONSTRUCTION_CURRENCY_3) {
                uiBumper = constructionCurrency3UIIconBumper;
            }

            if (uiBumper != null) {
                uiBumper.Bump();
            }
        }

        /// <summary>
        /// Toggles the influence hint. A tap while the header hint is already shown with IP
        /// alignment hides it. Otherwise a hint is created under the left collapse panel with
        /// today's running influence points inserted into the localized text. Blocked in warning
        /// mode and boss runway mode.
        /// </summary>
        public void OnTouchIP() {
            if (this.zombieAttackProvider.IsInWarningMode || this.bossProvider.IsInRunwayMode) {
                return;
            }

            UIContextualHintHeader uiContextualHints = UIContextualHintHeader.Instance;
            UIContextualHintHeader.Alignment uiAlignment = UIContextualHintHeader.CurrentAlignment;

            if (uiContextualHints != null && uiAlignment == UIContextualHintHeader.Alignment.IP) {
                UIContextualHintHeader.Hide();
            }
            else {
                uiContextualHints = UIContextualHintHeader.CreateContextualHints();
                uiContextualHints.transform.parent = collapseLeftPanelUI;
                uiContextualHints.Show(Vector3.zero, UIContextualHintHeader.Alignment.IP, localizer.GetLocalizedText("HINT_HEADER_IP", new string[] { _influenceProvider.RunningDailyInfluencePoints.ToString() }, "[000000]Daily Action Points Counter: \n{0} \n\nGet a Daily Action Points Reward based on the amount of Action Points you've earned the day before.[-]\n\n [999999]Earn Action Points by:\n- Scouting new zones\n- Securing occupied zones\n- Completing building tasks[-]"),450);
            }
        }

		/// <summary>
		/// Same toggle for the territory hint, parented to the middle panel, with no value
		/// inserted.
		/// </summary>
		public void OnTouchZones() {
            if (this.zombieAttackProvider.IsInWarningMode || this.bossProvider.IsInRunwayMode) {
                return;
            }

            UIContextualHintHeader uiContextualHints = UIContextualHintHeader.Instance;
			UIContextualHintHeader.Alignment uiAlignment = UIContextualHintHeader.CurrentAlignment;
			
			if (uiContextualHints != null && uiAlignment == UIContextualHintHeader.Alignment.Zones) {
				UIContextualHintHeader.Hide();
			} else {
				uiContextualHints	= UIContextualHintHeader.CreateContextualHints();
				uiContextualHints.transform.parent = collapseMiddlePanelUI;
				uiContextualHints.Show(Vector3.zero, UIContextualHintHeader.Alignment.Zones, localizer.GetLocalizedText("HINT_HEADER_ZONES", "[000000]Secured zones counter\n\nThis is the size of your territory, your reputation, your honor...[-]\n\n [999999]The size of your territory defines:\n- Your rank in leagues\n- Your rank in leaderboards[-]"), 450);
			}
		}

		/// <summary>
		/// Also blocked while TutorialPanel reports the unseen-report tutorial. Otherwise it is the
		/// same toggle, parented to the right panel.
		/// </summary>
		public void OnTouchZNA() {
            if(TutorialPanel.IsTutorial(TutorialId.TUT_EVT_ZNA_UNSEEN_REPORT)) {
                return;
            }
            if (this.zombieAttackProvider.IsInWarningMode || this.bossProvider.IsInRunwayMode) {
                return;
            }

            UIContextualHintHeader uiContextualHints = UIContextualHintHeader.Instance;
			UIContextualHintHeader.Alignment uiAlignment = UIContextualHintHeader.CurrentAlignment;
			
			if (uiContextualHints != null && uiAlignment == UIContextualHintHeader.Alignment.ZNA) {
				UIContextualHintHeader.Hide();
			} else {
				uiContextualHints	= UIContextualHintHeader.CreateContextualHints();
				uiContextualHints.transform.parent = collapseRightPanelUI;
				uiContextualHints.Show(Vector3.zero, UIContextualHintHeader.Alignment.ZNA, localizer.GetLocalizedText("HINT_HEADER_ZNA", "[000000]Zombie Night Attack Countdown\n\nZombies hunt at night.They come out after midnight and attack everywhere.[-]\n\n [999999]Protect your territory by:\n- Recruiting troops in your buildings to defend the zones in the protection area of the building[-]"), 450);
			}
		}

        /// <summary>
        /// Opens the communication room on the attack report and hides the badge right away.
        /// onHasUnseenApplyiedReport shows it again if the provider later reports the flag as set.
        /// </summary>
        public void OnTouchZNAReport() {
            if (this.zombieAttackProvider.IsInWarningMode || this.bossProvider.IsInRunwayMode) {
                return;
            }

			SceneManager.Instance.OpenCommRoomPopup(PopupType.AttackReport);
            this.reportZNA.SetActive(false);
        }

        /// <summary>
        /// The promo ratio is shown as a percentage, so 0.25 becomes "25". The second inserted
        /// value is always "0". The hint is parented to the pass icon itself.
        /// </summary>
        public void OnTouchPassIcon() {
            if (this.zombieAttackProvider.IsInWarningMode || this.bossProvider.IsInRunwayMode) {
                return;
            }

            UIContextualHintHeader uiContextualHints = UIContextualHintHeader.Instance;
            UIContextualHintHeader.Alignment uiAlignment = UIContextualHintHeader.CurrentAlignment;

            if (uiContextualHints != null && uiAlignment == UIContextualHintHeader.Alignment.PassIcon) {
                UIContextualHintHeader.Hide();
            }
            else {
                uiContextualHints = UIContextualHintHeader.CreateContextualHints();
                uiContextualHints.transform.parent = passIcon.transform;
                uiContextualHints.Show(Vector3.zero, UIContextualHintHeader.Alignment.PassIcon, localizer.GetLocalizedText("HINT_HEADER_PASS_ICON", new string[] { ((shopManager.ScoutTimePassPromoRatio) * 100).ToString(), "0" }, "[000000]Starter Pack[-]\n\n[999999]Deplacement time -{0}%\nAttack & Scout gains +{1}%[-]"), 275);
            }
        }

        /// <summary>
        /// Shows the badge while a report is unseen. In that case it also asks TutorialPanel to
        /// check its tutorials, which query this provider for the unseen-report step.
        /// </summary>
        private void onHasUnseenApplyiedReport() {
            this.reportZNA.SetActive(this.zombieAttackProvider.HasUnseenAppliedReport);
            if (this.zombieAttackProvider.HasUnseenAppliedReport) {
                TutorialPanel.Check();
            }
        }

        /// <summary>
        /// Undoes _onPluginReady: clears the static camera and quad references, unregisters the
        /// tutorial provider, hides any header hint and open fill popup, and removes the event and
        /// tick listeners. The directly held providers are null-checked. The lazy ones are read
        /// through their getters, which look the actor up if it was not fetched yet.
        /// </summary>
        public override void OnDestroy() {
            base.OnDestroy();

            FrameBufferQuadTransform = null;
            cameraBufferReference = null;

            TutorialPanel.RemoveProvider(this);
            UIContextualHintHeader.Hide();

            if (popupFillCurrency != null) {
                popupFillCurrency.Hide();
                popupFillCurrency = null;
            }

            evt = null;

            if (wallet != null) {
                wallet.RemoveEventListener(WalletEvent.EVT_WALLET_AMOUNT_CHANGED, OnWalletChanged);
                wallet.RemoveEventListener(WalletEvent.EVT_WALLET_MAX_AMOUNT_CHANGED, OnWalletChanged);
                wallet.RemoveEventListener(WalletEvent.EVT_WALLET_LOCK_STATE_CHANGED, OnWalletChanged);
                wallet.RemoveEventListener(WalletEvent.EVT_WALLET_REFILLABLE_STATE_CHANGED, OnRefillStateChanged);
            }
            if (influenceProvider != null) {
                influenceProvider.RemoveEventListener(PlayingDayEvent.EVT_PLAYING_DAY_IP_CHANGED, OnInfluencePointsChanged);
            }
            if (userLevelProvider != null) {
                userLevelProvider.RemoveEventListener(UserLevelEvent.EVT_USER_XP_UP, OnUserXPChanged);
                userLevelProvider.RemoveEventListener(UserLevelEvent.EVT_USER_LEVEL_UP, OnUserLevelChanged);
            }
            if (gradeProvider != null) {
                gradeProvider.RemoveEventListener(GradeEvent.EVT_GRADE_CHANGED, OnGradeChanged);
            }
            if (mapLogicProvider != null) {
                mapLogicProvider.RemoveEventListener(MapEvent.EVT_MAP_OWNED_TERRITORIES_COUNT_CHANGED, OnOwnedTerritoriesChanged);
            }
            if (userLogicProvider != null) {
                userLogicProvider.RemoveEventListener(UserLogicEvent.EVT_USER_CREATE_NAME_ON_SUCCESS, OnCreateUserName);
            }
			
			if(zombieNightProvider != null) {
				zombieNightProvider.RemoveEventListener(ZombieAttackEvent.EVT_ZOMBIE_ATTACK_IS_IN_IMMINENT_ATTACK_CHANGED, onImminentAttackModeChanged);
				zombieNightProvider.RemoveEventListener(ZombieAttackEvent.EVT_ZOMBIE_ATTACK_HAS_NEXT_ATTACK_CHANGED, onZombieAttackCountownReady);
				zombieNightProvider.RemoveEventListener(ZombieAttackEvent.EVT_ZOMBIE_ATTACK_ATTACK_COUNTDOWN_READY, onZombieAttackCountownReady);
				if (zombieNightProvider.ZombieNightAttackCountdown != null) {
					zombieNightProvider.ZombieNightAttackCountdown.RemoveTickListener(onUpdateZombieAttackTimer);
				}
			}

            if (this._zombieAttackProvider != null) {
                this._zombieAttackProvider.RemoveEventListener(ZombieAttackEvent.EVT_ZOMBIE_ATTACK_HAS_UNSEEN_APPLYIED_REPORT_CHANGED, this.onHasUnseenApplyiedReport);
            }
            
            if (_promoPackProvider != null) {
                _promoPackProvider.RemoveEventListener(TransactionEvent.EVT_STARTER_PACK_BOUGHT, OnBoughtStarterPack);
                _promoPackProvider.RemoveEventListener(TransactionEvent.EVT_STARTER_ALREADY_HAS_STARTER_PACK, OnBoughtStarterPack);
                _promoPackProvider.RemoveEventListener(TransactionEvent.EVT_STARTER_PACK_PASS_ENDED, OnEndStarterPackPass);
            }
            // Unhooks the pass timer from the pack's current countdown, the one SetPassCountdown
            // attached to.
            if (shopManager != null
                && shopManager.StarterPack != null
                && shopManager.StarterPack.StarterPackPassCountdown != null) {
                    shopManager.StarterPack.StarterPackPassCountdown.RemoveTickListener(OnUpdateCountdown);
            }

            if (_tutorialLinearProvider != null) { 
                _tutorialLinearProvider.RemoveEventListener(TutorialEvent.EVT_TUTO_LINEAR_ON_STEP_CHANGED, _checkLinearTuto);
            }

            if (_shopProvider != null) {
                _shopProvider.RemoveEventListener(InAppPurchaseEvent.EVT_INAPPPURCHASE_ON_SALE_CHANGED, OnInAppPurchaseOnSaleChanged);
            }
        }
        
        /// <summary>
        /// Tutorial provider answers: each method below returns a value only for the unseen
        /// zombie-attack report tutorial at its matching step type, and null in every other case.
        /// </summary>
        public bool? GetHintsVisibility(TutorialId id, ITutorialLinearStep step) {
            if(id == TutorialId.TUT_EVT_ZNA_UNSEEN_REPORT && step.Type == TutorialsLinearStepType.TUT_EVT_ZNA_UNSEEN_REPORT) {
                return true;
            }
            return null;
        }

        /// <summary>
        /// The y value is the screen safe area's bottom edge plus 150. The x value is
        /// float.MaxValue, passed on as is.
        /// </summary>
        public Vector3? GetHintsPoisition(TutorialId id, ITutorialLinearStep step) {
            if(id == TutorialId.TUT_EVT_ZNA_UNSEEN_REPORT && step.Type == TutorialsLinearStepType.TUT_EVT_ZNA_UNSEEN_REPORT) {
				Boundary uiSafeArea = NGUIUtility.GetInstance().GetScreenBoundary();
                return new Vector3(float.MaxValue, uiSafeArea.bottom + 150);
            }
            return null;
        }

        public bool? GetHintsButtonVisibility(TutorialId id, ITutorialLinearStep step) {
			return null;
        }

        public float? GetHintsButtonDelay(TutorialId id, ITutorialLinearStep step) {
            return null;
        }

        /// <summary>
        /// Lets the hint use the full screen width, truncated to an int.
        /// </summary>
        public int? GetHintsMaxWidth(TutorialId id, ITutorialLinearStep step) {
            if(id == TutorialId.TUT_EVT_ZNA_UNSEEN_REPORT && step.Type == TutorialsLinearStepType.TUT_EVT_ZNA_UNSEEN_REPORT) {
				return (int)NGUIUtility.GetInstance().GetScreenSize().width;
            }
            return null;
        }

        public UIContextualHints.Alignment? GetHintsAlignment(TutorialId id, ITutorialLinearStep step) {
            if(id == TutorialId.TUT_EVT_ZNA_UNSEEN_REPORT && step.Type == TutorialsLinearStepType.TUT_EVT_ZNA_UNSEEN_REPORT) {
                return UIContextualHints.Alignment.Right;
            }
            return null;
        }

        /// <summary>
        /// Focuses the Container child of the report badge, so that child must exist under it.
        /// </summary>
        public Transform GetFocusTransform(TutorialId id, ITutorialLinearStep step) {
            if(id == TutorialId.TUT_EVT_ZNA_UNSEEN_REPORT && step.Type == TutorialsLinearStepType.TUT_EVT_ZNA_UNSEEN_REPORT) {
                return this.reportZNA.transform.FindChild("Container");
            }
            return null;
        }

        public ITileCoordQr GetFocusTileCoordinate (TutorialId id, ITutorialLinearStep step) {
            return null;
        }

        public Vector3? GetFocusPosition(TutorialId id, ITutorialLinearStep step) {
            return null;
        }

        public Size? GetFocusSize(TutorialId id, ITutorialLinearStep step) {
            return null;
        }

        public float? GetFocusDelay(TutorialId id, ITutorialLinearStep step) {
            return null;
        }

        public Transform GetHighlightTransform(TutorialId id, ITutorialLinearStep step) {
            return null;
        }

        public float? GetArrowRotation(TutorialId id, ITutorialLinearStep step) {
            if(id == TutorialId.TUT_EVT_ZNA_UNSEEN_REPORT && step.Type == TutorialsLinearStepType.TUT_EVT_ZNA_UNSEEN_REPORT) {
				return 90.0f;
            }
            return null;
        }

        public string GetArrowText(TutorialId id, ITutorialLinearStep step) {
            return null;
        }

        /// <summary>
        /// Hides the tutorial progression display for the report step.
        /// </summary>
        public bool? GetProgressionVisibility(TutorialId id, ITutorialLinearStep step) {
            if(id == TutorialId.TUT_EVT_ZNA_UNSEEN_REPORT && step.Type == TutorialsLinearStepType.TUT_EVT_ZNA_UNSEEN_REPORT) {
                return false;
            }
            return null;
        }

        public bool? GetMeetConditions(TutorialId id, ITutorialLinearStep step) {
            return null;
        }

        public bool? GetActionCallback(TutorialId id, ITutorialLinearStep step) {
            return null;
        }

        /// <summary>
        /// The lifecycle callbacks are empty. The header takes part in this tutorial only through
        /// the query methods above and the TutorialPanel.Check call in onHasUnseenApplyiedReport.
        /// </summary>
        public void OnLoadTutorial(TutorialId id, ITutorialLinearStep step) {
        }

        public void OnChangeTutorialStep(TutorialId id, ITutorialLinearStep currentStep, ITutorialLinearStep previousStep) {
        }

        public void OnCompleteTutorial(TutorialId id) {
        }
    }
}
