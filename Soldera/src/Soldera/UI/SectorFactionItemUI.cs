/*
 * Drives one row of a sector's faction list, showing a faction's rank, blazon, prestige, troops
 * and stats, a placeholder message when no faction data is given, or a champion banner when
 * flagged as leader. Awake caches widgets and must run before SetData, which stores the row data
 * and calls OnLoad to pick what is visible from the faction, the player's state on the sector and
 * server time. Rows for the player's faction run a countdown and request fresh sector data when it
 * ends. Touching the row fills a contextual menu; the attack button leads through a confirm popup
 * to OnYes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SOLDERA.Timer;
using System.Threading;
using SOLDERA.Map;

namespace SOLDERA.UI
{
    /// <summary>
    /// Implements IFactionActionHandler so it can pass itself as the handler of the join request
    /// dispatched from OnTouchYesInJoinPopup; the error and success callbacks close the join and
    /// info popups.
    /// </summary>
    public class SectorFactionItemUI : MonoBehaviour, Faction.IFactionActionHandler
    {
        public delegate void Callback(SectorFactionItemUI item);

        /// <summary>
        /// Invoked with this row when the player confirms the attack popup; the owner decides what
        /// the attack does and can close the popup through OnClosePopupAttack.
        /// </summary>
        public SectorFactionItemUI.Callback OnYes;

		/// <summary>
		/// 1-based rank shown in the index label, derived in SetData from FoSRankIndex; -1 means
		/// unranked and blanks the label.
		/// </summary>
		private int index = -1;
		
		private Com.NordeVo.Core.Plugin plugin = null;
        private Transform root = null;
        private UIWidget rootWidget = null;
        /// <summary>
        /// Row payload; OnLoad only treats it as faction data when it is an IFactionOnSector, and
        /// anything else shows the placeholder message.
        /// </summary>
        private object data = null;
        /// <summary>
        /// Flags passed to SetData: isLeader turns the row into the champion banner, while isAbove
        /// and isUnder select the attack or threat info for opponent rows, with isAbove checked
        /// first.
        /// </summary>
        private bool isLeader = false;
        private bool isAbove = false;
        private bool isUnder = false;

        private Map.ISector sector = null;

        /// <summary>
        /// Stays OPEN until OnFactionUpdateOnLoad finds the faction in the provider and copies its
        /// recruitment type.
        /// </summary>
        public Faction.FactionRecruitmentType RecruitmentType
        {
            get
            {
                return recruitmentType;
            }
        }

        private Transform backgroundTransform = null;
        private Transform normalBackgroundTransform = null;
        private Transform highlightBackgroundTransform = null;
        private Transform leaderBorderTransform = null;

        private Transform championTransform = null;
        private UILabel championTitle = null;
        private UILabel labelScout = null;

        private Transform messageTransform = null;
        private UILabel messageLabel = null;

        private Transform factionTransform = null;
        private UILabel indexLabel = null;
        private Transform blazonContainer = null;
        private UILabel nameLabel = null;
        private UILabel prestigePointsLabel = null;
        private UILabel troopsLabel = null;
        private UILabel attackLabel = null;
        private UILabel defenseLabel = null;
        private UILabel speedLabel = null;

        private Transform infoTransform = null;
        private UISprite infoSprite = null;
        private UILabel infoLabel = null;

        private Transform buttonAttackTransform = null;
        private UIButton buttonAttack = null;
        private UILabel labelButtonAttack = null;
        /// <summary>
        /// Set by OnLoad from the sector's troop count; when false the attack button is drawn in
        /// its disabled colour but touches still reach OnAttackFactionTouch, which shows a toast
        /// instead.
        /// </summary>
        private bool canAttack = false;

        private PopupSectorConfirmAttack popupAttack = null;

        private UILabel attackPending = null;
        /// <summary>
        /// Countdown to the shield end or attack date, created only for the player's own faction
        /// row; OnDestroy removes its listeners and disposes it.
        /// </summary>
        private Countdown countdownTimer = null;
		
		private BoxCollider boxCollider = null;
        private UIContextualBubble contextualBubble = null;
		/// <summary>
		/// Reused for every touch; OnTouch sets its Item and OnSuccess again before each dispatch.
		/// </summary>
		private VerticalContextualMenu.VerticalContextualMenuEvent evtVertContextualMenu = new VerticalContextualMenu.VerticalContextualMenuEvent();

        private PopupFactionInfo popupFactionInfo = null;

        /// <summary>
        /// Tag captured when the JOIN button is pressed, sent in the apply event and used to
        /// recreate the join popup in OnFactionUpdate.
        /// </summary>
        private string tagFactionToJoin = string.Empty;
        private string factionTag = string.Empty;

        private Faction.FactionEvent factionEvent = new Faction.FactionEvent();
        
        /// <summary>
        /// Tells OnFactionUpdate whether to reopen the join popup or the info popup; set by the
        /// bubble button handler.
        /// </summary>
        private bool isJoining = false;
        private PopupFactionUserJoin popupJoin = null;
        private Faction.FactionRecruitmentType recruitmentType = Faction.FactionRecruitmentType.OPEN;

        /// <summary>
        /// Looked up once through the plugin and cached; it reads plugin, so it cannot be used
        /// before Awake assigns it.
        /// </summary>
        private Com.NordeVo.Localization.ILocalizer _localizer
        {
            get
            {
                if (__localizer != null) return __localizer;
                return __localizer = plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
            }
        }
        private Com.NordeVo.Localization.ILocalizer __localizer;
        
        
        /// <summary>
        /// Public so it can be assigned ahead of use; when set, the lazy getter below returns it
        /// without asking the plugin.
        /// </summary>
        public Faction.IFactionsProvider __factionsProvider;
        private Faction.IFactionsProvider _factionsProvider
        {
            get
            {
                if (__factionsProvider != null) return __factionsProvider;
                return __factionsProvider = plugin.GetGameActor<Faction.IFactionsProvider>();
            }
        }

        private Map.ISectorManager __sectorManager;
        private Map.ISectorManager _sectorManager
        {
            get
            {
                if (__sectorManager != null) return __sectorManager;
                return __sectorManager = plugin.GetGameActor<Map.ISectorManager>();
            }
        }

        /// <summary>
        /// Same caching pattern, but falls back to the plugin's FrontDispatcher rather than a game
        /// actor.
        /// </summary>
        public Com.NordeVo.Core.Event.IEventDispatcher frontDispatcher;
        private Com.NordeVo.Core.Event.IEventDispatcher FrontDispatcher
        {
            get
            {
                if (frontDispatcher != null) return frontDispatcher;
                return frontDispatcher = plugin.FrontDispatcher;
            }
        }
        
        public IDateProvider __dateProvider;
        private IDateProvider _dateProvider
        {
            get
            {
                if (__dateProvider != null) return __dateProvider;
                return __dateProvider = plugin.GetGameActor<IDateProvider>();
            }
        }
        
        public SOLDERA.Timer.ICountdownProvider __countdownProvider;
        private SOLDERA.Timer.ICountdownProvider _countdownProvider
        {
            get
            {
                if (__countdownProvider != null) return __countdownProvider;
                return __countdownProvider = plugin.GetGameActor<SOLDERA.Timer.ICountdownProvider>();
            }
        }

        public void Awake()
        {
            // Must come first: every lazy provider getter reads plugin, including the ones used a
            // few lines on for the localized texts.
            plugin = Com.NordeVo.Core.Plugin.Instance;
            
            this.root = gameObject.transform;
            this.rootWidget = root.GetComponent<UIWidget>();

            // Child names are fixed; a missing child makes FindChild return null and the next
            // lookup on it fail, so the prefab hierarchy must match these names.
            this.backgroundTransform = root.FindChild("Background");
            this.normalBackgroundTransform = this.backgroundTransform.FindChild("Normal");
            this.highlightBackgroundTransform = this.backgroundTransform.FindChild("Highlight");
            this.leaderBorderTransform = this.highlightBackgroundTransform.FindChild("LeaderBorder");

            this.championTransform = root.FindChild("LeaderContainer");
            this.championTitle = this.championTransform.FindChild("LeaderTitle").GetComponent<UILabel>();
            this.labelScout = this.championTransform.FindChild("LabelScout").GetComponent<UILabel>();

            // The scout bonus text is formatted once here from the provider's leader reward, so a
            // reward change after Awake is not reflected.
            Faction.IFactionSectorLeaderReward factionSectorLeaderReward = _factionsProvider.FactionSectorLeaderReward;
            this.championTitle.text = _localizer.GetLocalizedText("SECTORS_PANEL_TAB_DETAILS_LEADER_TITLE", "YOU HAVE CONQUERED THIS SECTOR!");
            this.labelScout.text = _localizer.GetLocalizedText("SECTORS_PANEL_TAB_DETAILS_LABEL_SCOUT", new string[] { factionSectorLeaderReward.ScoutDurationPercentageToDisplay.ToString() }, "{0}% on scout and attack transportation duration");

            this.messageTransform = root.FindChild("Message");
            this.messageLabel = this.messageTransform.GetComponent<UILabel>();

            this.factionTransform = root.FindChild("Faction");
            this.indexLabel = this.factionTransform.FindChild("Index").GetComponent<UILabel>();
            this.nameLabel = this.factionTransform.FindChild("Name").GetComponent<UILabel>();
            this.blazonContainer = this.factionTransform.FindChild("Blazon");
            this.prestigePointsLabel = this.factionTransform.FindChild("PrestigePoints").GetComponentInChildren<UILabel>();
            this.troopsLabel = this.factionTransform.FindChild("Troops").GetComponentInChildren<UILabel>();
            this.attackLabel = this.factionTransform.FindChild("Attack").GetComponentInChildren<UILabel>();
            this.defenseLabel = this.factionTransform.FindChild("Defense").GetComponentInChildren<UILabel>();
            this.speedLabel = this.factionTransform.FindChild("Speed").GetComponentInChildren<UILabel>();

            this.infoTransform = this.factionTransform.FindChild("Info");
            this.infoLabel = this.infoTransform.GetComponentInChildren<UILabel>();
            this.infoSprite = this.infoTransform.GetComponent<UISprite>();

            // Default texts; OnLoad overwrites infoLabel for opponents under the player, and the
            // message label is only shown for rows without faction data.
            this.infoLabel.text = _localizer.GetLocalizedText("SECTOR_FACTION_ITEM_INFO_LEADER_CAN_ATTACK", "Your chief and LTs can attack this faction");
            this.messageLabel.text = _localizer.GetLocalizedText("SECTOR_FACTION_ITEM_INFO_NO_IMMINENT_ATTACK", "No imminent attack against your faction for the moment");

            this.buttonAttackTransform = this.factionTransform.FindChild("AttackButton");
            this.labelButtonAttack = this.buttonAttackTransform.FindChild("LabelAttack").GetComponent<UILabel>();
            this.buttonAttack = this.buttonAttackTransform.GetComponent<UIButton>();
            this.labelButtonAttack.text = _localizer.GetLocalizedText("BUTTON_ATTACK", "ATTACK");

            this.attackPending = this.factionTransform.FindChild("AttackPending").GetComponent<UILabel>();

            this.boxCollider = GetComponent<BoxCollider>();

            // Start with every state-specific piece hidden; OnLoad turns on the ones that apply.
            this.normalBackgroundTransform.gameObject.SetActive(false);
            this.highlightBackgroundTransform.gameObject.SetActive(false);

            this.championTransform.gameObject.SetActive(false);
            this.leaderBorderTransform.gameObject.SetActive(false);
            this.buttonAttack.gameObject.SetActive(false);
            this.attackPending.gameObject.SetActive(false);
        }

		public void Start ()
        {

		}
		
		public void OnEnable ()
        {
            // Matches this row's width to its parent widget each time it is enabled; skipped when
            // the row has no parent or root is not yet set.
            if (this.root == null || this.root.parent == null) return;

            Transform parentTransform = this.root.parent;
            UIWidget parentWidget = parentTransform.GetComponent<UIWidget>();

            this.rootWidget.width = parentWidget.width;
        }

        public object GetData()
        {
            return this.data;
        }

		public int GetIndex()
        {
			return this.index;
		}

		public void SetData(
            object data, 
            bool isLeader, bool isAbove, bool isUnder, 
            Map.ISector sector)
        {
            // The rank index is only updated for faction data; other data keeps its previous
            // value. Example: FoSRankIndex 0 gives index 1, a negative rank gives -1.
            SOLDERA.Map.IFactionOnSector factionOnSectorLight = (data as SOLDERA.Map.IFactionOnSector);

            this.data = data;
            if (factionOnSectorLight != null)
            {
                if (factionOnSectorLight.FoSRankIndex >= 0)
                {
                    this.index = factionOnSectorLight.FoSRankIndex + 1;  
                }
                else
                {
                    this.index = -1;
                }
            }

            this.isLeader = isLeader;
            this.isAbove = isAbove;
            this.isUnder = isUnder;

            this.sector = sector;

            // OnLoad reads every field assigned above, so they must be set before this call.
            this.OnLoad();
        }

        /// <summary>
        /// Rebuilds the row's visible state from data, the three flags and sector. Faction rows
        /// fill their labels, then opponents choose info and attack button from the player's state
        /// on the sector and isAbove/isUnder, while the player's own row chooses a countdown from
        /// the shield and attack timestamps. The leader flag is applied last and overrides the
        /// faction layout with the champion banner.
        /// </summary>
        private void OnLoad()
        {
            SOLDERA.Map.IFactionOnSector factionOnSectorLight = this.GetData() as SOLDERA.Map.IFactionOnSector;

            if (factionOnSectorLight != null)
            {
                // Re-enabled here because the placeholder branch turns the collider off.
                this.boxCollider.enabled = true;
                this.factionTag = factionOnSectorLight.FoSTag;

                if (this.index != -1)
                {
                    this.indexLabel.text = index.ToString();
                }
                else
                {
                    this.indexLabel.text = string.Empty;
                }

                // Loads the blazon prefab from Resources; local position and scale are reset after
                // reparenting because setting parent keeps the world transform, so this places it
                // at the container's origin at unit scale.
                GameObject blazonObject = Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject;
                blazonObject.transform.parent = this.blazonContainer;
                blazonObject.transform.localPosition = Vector3.zero;
                blazonObject.transform.localScale = Vector3.one;
                UIBlazon blazon = blazonObject.GetComponent<UIBlazon>();
                blazon.SetData(factionOnSectorLight.FoSBlazonId);

                // Average attack, life points and speed are only revealed for the player's own
                // faction; other factions show asterisks.
                if (factionOnSectorLight.IsMyFaction)
                {
                    this.attackLabel.text = factionOnSectorLight.FoSAverageAttack.ToString();
                    this.defenseLabel.text = factionOnSectorLight.FoSAverageLifePoints.ToString();
                    this.speedLabel.text = factionOnSectorLight.FoSAverageSpeed.ToString();
                }
                else
                {
                    this.attackLabel.text = "***";
                    this.defenseLabel.text = "***";
                    this.speedLabel.text = "***";
                }

                // Hidden by default and only re-enabled in the opponent-above branch once the
                // attack date has passed and the player can launch fights.
                this.buttonAttackTransform.gameObject.SetActive(false);
                this.nameLabel.text = factionOnSectorLight.FoSName;
                // Shows this faction's prestige out of the sector's total, e.g. 40 and 120 give
                // "40/120" with the fallback format.
                this.prestigePointsLabel.text = _localizer.GetLocalizedText("SECTORS_PANEL_TAB_DETAILS_FACTION_ITEM_PRESTIGE", new string[] { factionOnSectorLight.FoSPrestigePoints.ToString(), sector.PrestigePoints.ToString() }, "{0}/{1}");
                this.troopsLabel.text = factionOnSectorLight.FoSTotalTroopsCount.ToString();

                if (factionOnSectorLight.IsMyFaction == false)
                {
                    // Opponent rows only show attack or threat info while the player's faction is
                    // on this sector's leaderboard or leads it; otherwise message and info are
                    // hidden.
                    if ((sector.StateOfMyFaction == Map.FactionStateOnSector.IN_LEADERBOARD) ||
                        (sector.StateOfMyFaction == Map.FactionStateOnSector.LEADER))
                    {
                        // isAbove is checked before isUnder, so a row with both flags gets the
                        // attack treatment.
                        if (this.isAbove)
                        {
                            // While the sector's attack date is still ahead of server time the
                            // info is hidden and the attack button stays off. Example: attack at
                            // 1300 with now 1000 hides both; at now 1400 the member's
                            // CanLaunchFight decides between info and button.
                            if (sector.AttackDateTimestampUtc > _dateProvider.SafeNowTimestampUTC)
                            {
                                this.infoTransform.gameObject.SetActive(false);
                            }
                            else
                            {
                                // With no own faction loaded, neither the info nor the button
                                // changes from its earlier state.
                                if (_factionsProvider.MyFaction != null)
                                {
                                    this.infoTransform.gameObject.SetActive(!_factionsProvider.MyFaction.Me.CanLaunchFight);
                                    this.buttonAttackTransform.gameObject.SetActive(_factionsProvider.MyFaction.Me.CanLaunchFight);
                                }

                                this.attackPending.gameObject.SetActive(false);
                            }

                            // Uses the sector-wide troop count, not this faction's; zero troops
                            // greys the button by painting its default, hover and pressed states
                            // in the disabled colour and sets canAttack false.
                            if (sector.FoSTotalTroopsCount > 0)
                            {
                                this.buttonAttack.defaultColor = Color.white;
                                this.buttonAttack.hover = this.buttonAttack.defaultColor;
                                this.buttonAttack.pressed = this.buttonAttack.defaultColor;
                                this.canAttack = true;
                            }
                            else
                            {
                                this.buttonAttack.defaultColor = this.buttonAttack.disabledColor;
                                this.buttonAttack.hover = this.buttonAttack.disabledColor;
                                this.buttonAttack.pressed = this.buttonAttack.disabledColor;
                                this.canAttack = false;
                            }
                        }
                        else if (this.isUnder)
                        {
                            // Rows under the player get the orange warning that this faction can
                            // attack them.
                            this.infoTransform.gameObject.SetActive(true);
                            this.infoSprite.spriteName = "rectangle_orange";
                            this.infoLabel.text = _localizer.GetLocalizedText("SECTOR_FACTION_ITEM_INFO_OPPONENT_CAN_ATTACK", "This faction may attack you");
                        }

                        // After both branches, so the message is hidden for every opponent row in
                        // this state.
                        this.messageTransform.gameObject.SetActive(false);
                    }
                    else
                    {
                        this.messageTransform.gameObject.SetActive(false);
                        this.infoTransform.gameObject.SetActive(false);
                    }
                }
                else
                {
                    // Own faction row: the shield end takes precedence over the attack date, so at
                    // most one countdown is created. Example: now 1000, shield end 1600, attack
                    // 1300 counts down the 600 seconds of shield; with the shield past, the 300
                    // seconds to the attack.
                    this.messageTransform.gameObject.SetActive(false);
                    this.infoTransform.gameObject.SetActive(false);

                    if (sector.ShieldEndTimestampUtc > _dateProvider.SafeNowTimestampUTC)
                    {
                        this.infoTransform.gameObject.SetActive(false);
                        this.attackPending.gameObject.SetActive(true);
                        countdownTimer = _countdownProvider.GetCountdown(_dateProvider.SafeNowUTC, DateUtils.DateUTCFromTimestamp(sector.ShieldEndTimestampUtc), false);
                    }
                    else if (sector.AttackDateTimestampUtc > _dateProvider.SafeNowTimestampUTC)
                    {
                        this.attackPending.gameObject.SetActive(true);
                        countdownTimer = _countdownProvider.GetCountdown(_dateProvider.SafeNowUTC, DateUtils.DateUTCFromTimestamp(sector.AttackDateTimestampUtc), false);
                    }

                    // Listeners are attached only when a countdown exists; the direct
                    // OnUpdateTimer call fills the label at once instead of waiting for the first
                    // one-second tick.
                    if (countdownTimer != null)
                    {
                        countdownTimer.AddEventListener("EVENT_ENDED", onCountdownEnded);
                        countdownTimer.AddTickListener(OnUpdateTimer, SOLDERA.Timer.TickInterval.SECOND_1);

                        OnUpdateTimer(countdownTimer);
                    }
                }       
            }
            else
            {
                // No faction data: only the placeholder message remains visible, and the collider
                // is disabled so the row ignores touches.
                this.factionTransform.gameObject.SetActive(false);
                this.backgroundTransform.gameObject.SetActive(false);
                this.messageTransform.gameObject.SetActive(true);
                this.boxCollider.enabled = false;
            }

            // Applied after the content above, so the leader flag wins over both the faction and
            // the placeholder layouts.
            if (this.isLeader == true)
            {
                this.messageTransform.gameObject.SetActive(false);
                this.backgroundTransform.gameObject.SetActive(false);
                this.factionTransform.gameObject.SetActive(false);

                this.championTransform.gameObject.SetActive(true);
            }
            else if (factionOnSectorLight != null && factionOnSectorLight.IsMyFaction == true)
            {
                this.highlightBackgroundTransform.gameObject.SetActive(true);
                this.leaderBorderTransform.gameObject.SetActive(sector.StateOfMyFaction == Map.FactionStateOnSector.LEADER);
            }
            else
            {
                // For placeholder rows this activates a child of the already hidden background, so
                // nothing becomes visible.
                this.normalBackgroundTransform.gameObject.SetActive(true);
                this.leaderBorderTransform.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Truncates the remaining time to whole seconds before formatting, e.g. 95.7 seconds
        /// becomes 95. Each tick re-checks the shield end against server time to pick shield or
        /// attack wording.
        /// </summary>
        private void OnUpdateTimer(SOLDERA.Timer.Countdown countdown)
        {
            TimeSpan timeSpanToEnd = DateUtils.GetSecondsToTimeSpan((int)countdown.GetTimeSpanToEnd().TotalSeconds);

            if (sector.ShieldEndTimestampUtc > _dateProvider.SafeNowTimestampUTC)
            {
                this.attackPending.text = _localizer.GetLocalizedText("SECTOR_FACTION_ITEM_INFO_SHIELD_DURATION", new string[] { _dateProvider.GetTimeSpanToLocalizedString(timeSpanToEnd).ToString() }, "Shield duration: {0}");
            }
            else
            {
                this.attackPending.text = _localizer.GetLocalizedText("SECTOR_FACTION_ITEM_INFO_ATTACK_PENDING", new string[] { _dateProvider.GetTimeSpanToLocalizedString(timeSpanToEnd).ToString() }, "Attack in: {0}");
            }
        }

        /// <summary>
        /// Opens the confirm popup only when canAttack is set, otherwise shows a toast; the
        /// attack-ready sound plays in both cases.
        /// </summary>
        public void OnAttackFactionTouch(Transform transform)
        {
            if (this.canAttack)
            {
                this.popupAttack = PopupManager.GetInstance().CreatePopupSectorConfirmAttack(this.sector);
                this.popupAttack.OnYes = OnConfirmAttack;
                this.popupAttack.OnNo = OnCancelAttack;
            }
            else
            {
                ToastManager.GetInstance().CreateToast(_localizer.GetLocalizedText("SECTOR_FACTION_ITEM_INFO_NOT_ENOUGH_TROOPS", "Need more troops"));
            }

            SOLDERA.Sound.SoundFxManager.Instance.PlaySound(SOLDERA.Sound.SoundIds.ANIM_ATTACK_READY);
            
        }

        /// <summary>
        /// Does not hide the popup; it passes this row to OnYes, and the popup stays open until
        /// OnClosePopupAttack, OnCancelAttack or OnDestroy hides it.
        /// </summary>
        public void OnConfirmAttack(Popup popup)
        {
            if (this.OnYes != null)
            {
                this.OnYes(this);
            }
        }

        public void OnClosePopupAttack()
        {
            if (this.popupAttack != null)
            {
                this.popupAttack.Hide();
                this.popupAttack = null;
            }
        }

        /// <summary>
        /// Hides the stored popup rather than the one passed in and clears the reference, so a
        /// later close does nothing.
        /// </summary>
        public void OnCancelAttack(Popup popup)
        {
            if (this.popupAttack != null)
            {
                this.popupAttack.Hide();
                this.popupAttack = null;
            }
        }
        
        /// <summary>
        /// When the countdown finishes, asks the sector manager to refresh the player's sectors and
        /// to request this sector's full details; the countdown itself is not restarted here.
        /// </summary>
        void onCountdownEnded()      
        {
            if (countdownTimer != null)
            {
                _sectorManager.RefreshSectorsOfMyFaction();
                _sectorManager.RequestFullDetailsForSector(sector.SectorId, true);
            }
        }

        /// <summary>
        /// Hides any open bubble first. If the faction is not yet in the provider, subscribes to
        /// its update and error events so OnFactionUpdateOnLoad can pick up the recruitment type
        /// once the faction arrives. The menu is built through a callback: the dispatched event
        /// carries this row and ShowVerticalMenu as its success handler.
        /// </summary>
        public void OnTouch()
        {
            UIContextualBubble.HideAllContextualBubbles();

            Faction.IFaction faction = _factionsProvider.GetFaction(this.factionTag);
            if (faction == null)
            {
                _factionsProvider.AddEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdateOnLoad);
                _factionsProvider.AddEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
            }

            evtVertContextualMenu.Item = this;
        				
			evtVertContextualMenu.OnSuccess = ShowVerticalMenu;

			FrontDispatcher.DispatchEvent ("EVT_CTR_FILL_USER_VERTICAL_CONTEXTUAL_MENU", evtVertContextualMenu);
           
        }

        /// <summary>
        /// Builds the bubble only when the item is a row and the list is non-empty. VIEW_PAGE and
        /// JOIN map to button tags 100 and 101, which OnTouchContextualBubbleButton checks; other
        /// button types add nothing. The bubble stores the item so the click handler reads that
        /// row's faction tag.
        /// </summary>
        public void ShowVerticalMenu(List<VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList ,object item)
		{

			if(item is SectorFactionItemUI && buttonsList.Count >0)
			{


				UIContextualBubble bubble = UIContextualBubble.CreateContextualBubble();


				SectorFactionItemUI playerItem =item as SectorFactionItemUI;

				string text = string.Empty;
				UIContextualBubbleButton.Color color = UIContextualBubbleButton.Color.Default;
				
				bubble.SetData(playerItem);
				
				for(int index = 0;index <buttonsList.Count;index++ )
				{
					switch(buttonsList[index])
					{
					
					
					case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.VIEW_PAGE:
						
						
						text = _localizer.GetLocalizedText("BUTTON_VIEW_PAGE","VIEW PAGE");
						color = UIContextualBubbleButton.Color.Blue;
						bubble.AddButton(text, color,100);
						
						break;
					case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.JOIN:
						
						
						text = _localizer.GetLocalizedText("BUTTON_JOIN","JOIN");
						color = UIContextualBubbleButton.Color.Green;
						bubble.AddButton(text, color,101);
						
						break;


						
					default :
						break;
					}
				}
				
				bubble.OnButton = OnTouchContextualBubbleButton;
				bubble.OnBackground = OnTouchContextualBubbleBackground;
				
				Vector3 offset = Vector3.zero;
				
				bubble.Show(playerItem.transform, offset);
			}


		}
		
		/// <summary>
		/// Tag 100 opens the faction info popup; tag 101 records the tag to join and opens the join
		/// popup wired to this row's yes and no handlers. The bubble is hidden for any tag.
		/// </summary>
		public void OnTouchContextualBubbleButton(UIContextualBubble bubble, UIContextualBubbleButton button, int index)
		{
			SectorFactionItemUI item =   bubble.GetData() as SectorFactionItemUI;
			
			if (button.GetTag() == 100 )
			{
                isJoining = false;
                popupFactionInfo = PopupManager.GetInstance().CreatePopupFactionInfo(item.factionTag);
				
	
			}
            else if (button.GetTag() == 101)
            {
                isJoining = true;
                tagFactionToJoin = item.factionTag;
                popupJoin = PopupManager.GetInstance().CreatePopupFactionUserJoin(tagFactionToJoin);
                popupJoin.OnYes = OnTouchYesInJoinPopup;
                popupJoin.OnNo = OnTouchNoInJoinPopup;
            }
            bubble.Hide();
        }

        /// <summary>
        /// Leaves the popup open; the controller reports back through the IFactionActionHandler
        /// callbacks, whose success and error paths close both popups.
        /// </summary>
        public void OnTouchYesInJoinPopup(Popup popup)
        {
            factionEvent.Tag = this.tagFactionToJoin;
            factionEvent.FactionActionHandler = this;
            FrontDispatcher.DispatchEvent("EVT_CTR_FACTION_APPLY", factionEvent);
        }

        /// <summary>
        /// Clears both popup references, so OnFactionUpdate can create a fresh popup later.
        /// </summary>
        public void OnTouchNoInJoinPopup(Popup popup)
        {
            popup.Hide();
            this.popupJoin = null;
            this.popupFactionInfo = null;
        }

        /// <summary>
        /// Unsubscribes first and re-subscribes while the faction is still missing, so it keeps
        /// waiting across updates until the provider knows the tag; once found it stores the
        /// faction's recruitment type.
        /// </summary>
        public void OnFactionUpdateOnLoad()
        {
            Faction.IFaction faction = _factionsProvider.GetFaction(this.factionTag);
            if (this._factionsProvider != null)
            {
                this._factionsProvider.RemoveEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdateOnLoad);
                this._factionsProvider.RemoveEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
            }

            if (faction != null)
            {
                this.recruitmentType = faction.RecruitmentType;
            }
            else
            {
                _factionsProvider.AddEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdateOnLoad);
                _factionsProvider.AddEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
            }
        }

        /// <summary>
        /// Recreates the popup matching isJoining only when none is open, joining also needing a
        /// non-empty tag, and only then removes OnFactionUpdate and OnFactionError from the
        /// provider's events.
        /// </summary>
        public void OnFactionUpdate()
        {
            if (this.isJoining)
            {
                if (this.popupJoin == null && this.tagFactionToJoin != string.Empty)
                {
                    this.popupJoin = PopupManager.GetInstance().CreatePopupFactionUserJoin(this.tagFactionToJoin);
                    this.popupJoin.OnYes = OnTouchYesInJoinPopup;
                    this.popupJoin.OnNo = OnTouchNoInJoinPopup;

                    if (this._factionsProvider != null)
                    {
                        this._factionsProvider.RemoveEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdate);
                        this._factionsProvider.RemoveEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
                    }
                }
            }
            else
            {
                if (this.popupFactionInfo == null)
                {
                    this.popupFactionInfo = PopupManager.GetInstance().CreatePopupFactionInfo(this.factionTag);

                    if (this._factionsProvider != null)
                    {
                        this._factionsProvider.RemoveEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdate);
                        this._factionsProvider.RemoveEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
                    }
                }
            }
            
        }

        /// <summary>
        /// Hides any open popup but keeps the references.
        /// </summary>
        public void OnFactionError()
        {
            if (null != this.popupJoin)
            {
                this.popupJoin.Hide();
            }

            if (null != this.popupFactionInfo)
            {
                this.popupFactionInfo.Hide();
            }
        }

        /// <summary>
        /// Hides the stored bubble if there is one and always clears the reference.
        /// </summary>
        public void OnTouchContextualBubbleBackground(UIContextualBubble bubble)
        {
            if (this.contextualBubble != null)
            {
                contextualBubble.Hide();
            }

            this.contextualBubble = null;
        }

        public void OnFactionActionServerCallStart(Faction.FactionActionType actionType)
        {

        }

        /// <summary>
        /// Error and success are handled alike: both popups are hidden and their references
        /// cleared.
        /// </summary>
        public void OnFactionActionError(Faction.FactionActionType actionType, Com.NordeVo.Calls.Dto.CallError error)
        {
            if (this.popupJoin != null)
            {
                this.popupJoin.Hide();
                this.popupJoin = null;
            }

            if (this.popupFactionInfo != null)
            {
                this.popupFactionInfo.Hide();
                this.popupFactionInfo = null;
            }
        }

        public void OnFactionActionSuccess(Faction.FactionActionType actionType, Com.NordeVo.Core.Event.IEventData data, string successEventType)
        {
            if (this.popupJoin != null)
            {
                this.popupJoin.Hide();
                this.popupJoin = null;
            }

            if (this.popupFactionInfo != null)
            {
                this.popupFactionInfo.Hide();
                this.popupFactionInfo = null;
            }
        }
        
        /// <summary>
        /// Closes the attack popup and detaches the tick and end listeners before disposing the
        /// countdown, so neither handler runs on a destroyed row.
        /// </summary>
        public void OnDestroy()
        {
            if (this.popupAttack != null)
            {
                this.popupAttack.Hide();
                this.popupAttack = null;
            }

            if (this.countdownTimer != null)
            {
                this.countdownTimer.RemoveTickListener(OnUpdateTimer);
                this.countdownTimer.RemoveEventListener("EVENT_ENDED", onCountdownEnded);
                this.countdownTimer.Dispose();
                this.countdownTimer = null;
            }
        }
    }
}
