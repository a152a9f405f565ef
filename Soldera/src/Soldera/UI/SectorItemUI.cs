/*
 * A scroll-list row for one sector that switches between two panels: an in-sector panel with rank,
 * rank-change arrow, attack or shield countdown, troops and prestige, and a not-in-sector panel
 * with progress toward the territory threshold. Awake caches the child widgets by name and
 * subscribes to the sector provider's faction-refresh event. SetData stores the sector and calls
 * Load, which picks the panel, moves the fight-collected listener onto the current sector and
 * fills the chosen panel. Both events call Load again. Services are resolved lazily from the
 * plugin and cleared by Reset, and OnDestroy stops the countdown and unsubscribes before calling
 * Reset.
 */
#region

using System;
using SOLDERA.Map;
using SOLDERA.UI;
using SOLDERA.Utility;
using Com.NordeVo.Core;
using Faction;
using SOLDERA.Timer;
using UnityEngine;
using Troops;
using Com.NordeVo.Localization;
using Com.NordeVo.Core.Event;

#endregion

namespace SOLDERA.UI
{
    public class SectorItemUI : UIScrollViewContainerChild
    {
        public static int HEIGHT = 110;

        /// <summary>
        /// Signature of OnSelect, which receives the row that was touched.
        /// </summary>
        public delegate void Callback(SectorItemUI item);

        private Plugin plugin;

        private Transform root;

        private UIWidget rootWidget;

        private GameObject panelInSector;

        private GameObject panelNotInSector;

        private UILabel localization;

        private UILabel rank;

        private UISprite arrow;

        private UILabel numberNotif;

        private GameObject notification;

        private GameObject barInSector;

        private UISprite iconAttackDefense;

        private GameObject chrono;

        /// <summary>
        /// Countdown that drives the time label while an attack or shield window is running; null
        /// otherwise, and onCountdownEnded disposes it and sets it back to null.
        /// </summary>
        private Countdown countdownTimer;

        private UILabel time;

        private UISprite iconTroop;

        private UILabel numberTroop;

        private UILabel prestige;

        private UILabel factionTroop;

        private UILabel titleNotInSector;

        private UILabel localizationNotInSector;

        private UILabel prestigeNotInSector;

        private UISlider progressionBar;

        private UILabel numberZones;

        private UILabel numberNotifNotInSector;

        private GameObject notificationNotifNotInSector;

        /// <summary>
        /// Raised by OnTouch with this row; Reset clears it, so owners must assign it again after a
        /// reset.
        /// </summary>
        public SectorItemUI.Callback OnSelect;

        /// <summary>
        /// Backing fields for the lazy properties below, where null means "resolve on next read".
        /// The public ones can be assigned from outside before first use, and the property then
        /// returns that value unchanged.
        /// </summary>
        private ILocalizer __localizer;
        public IDateProvider __dateProvider;
        public ICountdownProvider __countdownProvider;
        public IFactionsProvider __factionsProvider;
        private ISectorProvider __sectorProvider;
        private ITroopLogicProvider __troopLogicProvider;
        /// <summary>
        /// Sector whose fight-collected event currently points at OnRefreshSideSector, kept so Load
        /// can detach it when the row is rebound to another sector and OnDestroy can detach it at
        /// the end.
        /// </summary>
        private ISector listenedSector;

        /// <summary>
        /// Every lookup depends on the child names in the row's hierarchy. A child missing under
        /// FindChild yields null, and the member access that follows throws.
        /// </summary>
        public void Awake()
        {
            this.plugin = Plugin.Instance;
            this.root = base.gameObject.transform;
            this.rootWidget = this.root.GetComponent<UIWidget>();
            this.panelInSector = this.root.FindChild("PanelInSector").gameObject;
            this.panelNotInSector = this.root.FindChild("PanelNotInSector").gameObject;
            this.localization = NGUIUtility.GetInstance().Find(this.root, "Localization").GetComponent<UILabel>();
            this.rank = NGUIUtility.GetInstance().Find(this.root, "Rank").GetComponent<UILabel>();
            this.arrow = NGUIUtility.GetInstance().Find(this.root, "Arrow").GetComponent<UISprite>();
            this.notification = NGUIUtility.GetInstance().Find(this.root, "Notification").gameObject;
            this.numberNotif = this.notification.transform.FindChild("Value").GetComponent<UILabel>();
            this.barInSector = this.panelInSector.transform.FindChild("Bar").gameObject;
            this.iconAttackDefense = NGUIUtility.GetInstance().Find(this.root, "IconAttackDefense").GetComponent<UISprite>();
            this.chrono = NGUIUtility.GetInstance().Find(this.root, "Chrono").gameObject;
            this.time = NGUIUtility.GetInstance().Find(this.root, "Time").GetComponent<UILabel>();
            this.iconTroop = NGUIUtility.GetInstance().Find(this.root, "IconTroop").GetComponent<UISprite>();
            this.numberTroop = NGUIUtility.GetInstance().Find(this.root, "NumberTroop").GetComponent<UILabel>();
            this.prestige = NGUIUtility.GetInstance().Find(this.root, "Prestige").GetComponent<UILabel>();
            this.factionTroop = NGUIUtility.GetInstance().Find(this.root, "FactionTroop").GetComponent<UILabel>();
            this.titleNotInSector = NGUIUtility.GetInstance().Find(this.root, "TitleNotInSector").GetComponent<UILabel>();
            this.localizationNotInSector = NGUIUtility.GetInstance().Find(this.root, "LocalizationNotInSector").GetComponent<UILabel>();
            this.prestigeNotInSector = NGUIUtility.GetInstance().Find(this.root, "PrestigeNotInSector").GetComponent<UILabel>();
            this.progressionBar = NGUIUtility.GetInstance().Find(this.root, "ProgressBar").GetComponent<UISlider>();
            this.numberZones = NGUIUtility.GetInstance().Find(this.root, "NumberZone").GetComponent<UILabel>();
            this.notificationNotifNotInSector = NGUIUtility.GetInstance().Find(this.root, "NotificationNotInSector").gameObject;
            this.numberNotifNotInSector = this.notificationNotifNotInSector.transform.FindChild("Value").GetComponent<UILabel>();
            // Only the not-in-sector panel is hidden here; Load later sets both panels from the
            // sector's state.
            this.panelNotInSector.SetActive(false);
            // Reading _sectorProvider here resolves it through the plugin. OnDestroy removes this
            // listener.
            _sectorProvider.AddEventListener("EVT_SECTOR_DID_REFRESH_SECTORS_OF_MY_FACTION", this.OnRefreshSideSector);
        }


        /// <summary>
        /// Each accessor asks the plugin for the game actor on first read and caches it. The plugin
        /// field is set only in Awake, so a read before Awake dereferences null.
        /// </summary>
        private ILocalizer _localizer
        {
            get { return __localizer ?? (__localizer = plugin.GetGameActor<ILocalizer>()); }
        }

        private IDateProvider _dateProvider
        {
            get { return __dateProvider ?? (__dateProvider = plugin.GetGameActor<IDateProvider>()); }
        }

        private ICountdownProvider _countdownProvider
        {
            get { return __countdownProvider ?? (__countdownProvider = plugin.GetGameActor<ICountdownProvider>()); }
        }

        private IFactionsProvider _factionsProvider
        {
            get { return __factionsProvider ?? (__factionsProvider = plugin.GetGameActor<IFactionsProvider>()); }
        }

        private ISectorProvider _sectorProvider
        {
            get { return __sectorProvider ?? (__sectorProvider = plugin.GetGameActor<ISectorProvider>()); }
        }

        private ITroopLogicProvider _troopLogicProvider
        {
            get { return __troopLogicProvider ?? (__troopLogicProvider = plugin.GetGameActor<ITroopLogicProvider>()); }
        }

        /// <summary>
        /// Matches the row's width to its parent widget's width on each enable; it does nothing
        /// before Awake has set root or while the row has no parent.
        /// </summary>
        public void OnEnable()
        {
            if (root == null || root.parent == null)
                return;

            var parent = root.parent;
            var widget = parent.GetComponent<UIWidget>();
            rootWidget.width = widget.width;
        }

        /// <summary>
        /// Loading right after storing makes the row redraw whenever new data is bound.
        /// </summary>
        public override void SetData(object data)
        {
            base.SetData(data);
            Load();
        }

        /// <summary>
        /// The remaining time is truncated to whole seconds before it is formatted, so 90.7 s is
        /// shown as 90 s. The tick listener calls this once a second, and Load calls it once
        /// directly.
        /// </summary>
        private void OnUpdateTimer(Countdown countdown)
        {
            System.TimeSpan localeTime = DateUtils.GetSecondsToTimeSpan((int)countdown.GetTimeSpanToEnd().TotalSeconds);
            time.text = _dateProvider.GetTimeSpanToLocalizedString(localeTime);
        }

        public void Load()
        {
            // Data must be an ISector or null; any other type throws on the cast. With null the
            // method returns and the panels keep their previous state.
            var sector = (ISector)GetData();
            if(sector == null)
            {
                return;
            }

            // The in-sector panel needs the player to be in a faction whose state on this sector
            // is IN_LEADERBOARD or LEADER; any other state shows the not-in-sector panel instead.
            var deployed = sector != null 
                    && _factionsProvider.DoIBelongToAFaction
                    && _factionsProvider.MyFaction != null
                    && (   sector.StateOfMyFaction == FactionStateOnSector.IN_LEADERBOARD
                        || sector.StateOfMyFaction == FactionStateOnSector.LEADER
                        );

            panelInSector.SetActive(deployed);
            panelNotInSector.SetActive(!deployed);

            // The handler is removed from the previous sector and also from the current one before
            // it is added. Without that second removal, each reload of the same sector, including
            // reloads fired by this event itself, would stack another copy of the handler.
            if (listenedSector != null)
                listenedSector.RemoveEventListener("EVT_DID_COLLECT_FIGHT_ON_SECTOR", OnRefreshSideSector);
            sector.RemoveEventListener("EVT_DID_COLLECT_FIGHT_ON_SECTOR", OnRefreshSideSector);
            sector.AddEventListener("EVT_DID_COLLECT_FIGHT_ON_SECTOR", OnRefreshSideSector);
            listenedSector = sector;

			if(deployed) 
            {
				LoadDataEnoughTerritories(sector);
			}
            else
            {
                LoadDataNotEnoughTerritories(sector);
            }
        }

        /// <summary>
        /// Progress is owned territories divided by the leaderboard minimum, so 3 of 10 gives a bar
        /// at 0.3 and a label of "3/10". Both operands are cast to float, so a minimum of zero
        /// gives Infinity or NaN rather than an exception.
        /// </summary>
        private void LoadDataNotEnoughTerritories(ISector data)
        {
            titleNotInSector.text = _localizer.GetLocalizedText("SECTORS_DESIRED_TITLE", "Coveted sectors");
            localizationNotInSector.text = data.GetSectorName(_localizer);
            prestigeNotInSector.text = data.PrestigePoints.ToString();
            progressionBar.value = (float)data.FoSTotalTerritoriesCount / (float)(_sectorProvider.MinTerritoryCountForLeaderboard);
            numberZones.text = _localizer.GetLocalizedText("SECTORS_DESIRED_NUMBER_ZONES", new string[] { data.FoSTotalTerritoriesCount.ToString(), _sectorProvider.MinTerritoryCountForLeaderboard.ToString() }, "{0}/{1}");
            // The badge is shown with its count only when there are fights to collect; otherwise
            // its text is emptied and it is hidden.
            if (data.HasFightToCollect)
            {
                notificationNotifNotInSector.SetActive(true);
                numberNotifNotInSector.text = data.NumberFightToCollect.ToString();
            }
            else
            {
                numberNotifNotInSector.text = String.Empty;
                notificationNotifNotInSector.SetActive(false);
            }

        }
        /// <summary>
        /// The rank index is zero-based and shown plus one, so index 0 displays as "1e" under the
        /// fallback format.
        /// </summary>
        private void LoadDataEnoughTerritories(ISector data)
        {
            localization.text = data.GetSectorName(_localizer);
            rank.text = _localizer.GetLocalizedText("SECTORS_RANK_LETTER", new string[] { (data.FoSRankIndex + 1).ToString() }, "{0}e");
            // The sign of the progression picks the sprite. Up and down share anchors at the Bar's
            // right edge, with offsets -65 and -33 giving a 32-pixel-wide arrow; the equal icon
            // uses -62 and -36, giving 26 pixels.
            if (data.FoSRankProgression > 0)
            {
                arrow.spriteName = "icon_up_green";
                arrow.leftAnchor.Set(barInSector.transform, 1, -65);
                arrow.rightAnchor.Set(barInSector.transform, 1, -33);
            }
            else if (data.FoSRankProgression < 0)
            {
                arrow.spriteName = "icon_down_red";
                arrow.leftAnchor.Set(barInSector.transform, 1, -65);
                arrow.rightAnchor.Set(barInSector.transform, 1, -33);
            }
            else
            {
                arrow.spriteName = "icon_equal_blue";
                arrow.leftAnchor.Set(barInSector.transform, 1, -62);
                arrow.rightAnchor.Set(barInSector.transform, 1, -36);
            }

            if (data.HasFightToCollect)
            {
                notification.SetActive(true);
                numberNotif.text = data.NumberFightToCollect.ToString();
            }
            else
            {
                numberNotif.text = String.Empty;
                notification.SetActive(false);
            }

            bool isTimerLauched = false;
            // This first disposes any countdown from an earlier load and blanks the icon, the
            // chrono and the time, so a sector with no active window ends up showing none.
            onCountdownEnded();

            // current time is in the shield or attack time interval
            if (data.AttackDateTimestampUtc > _dateProvider.SafeNowTimestampUTC)
            {
                // The attack date is tested first, so it takes precedence when a shield is active
                // at the same time. The chrono object stays hidden for attacks and is shown for
                // shields.
                iconAttackDefense.spriteName = "icon_attack_double";
                countdownTimer = _countdownProvider.GetCountdown(_dateProvider.SafeNowUTC, DateUtils.DateUTCFromTimestamp(data.AttackDateTimestampUtc), true);
                chrono.SetActive(false);
                isTimerLauched = true;
            }
            else if (data.ShieldEndTimestampUtc > _dateProvider.SafeNowTimestampUTC)
            {
                iconAttackDefense.spriteName = "icon_shield";
                countdownTimer = _countdownProvider.GetCountdown(_dateProvider.SafeNowUTC, DateUtils.DateUTCFromTimestamp(data.ShieldEndTimestampUtc), true);
                chrono.SetActive(true);
                isTimerLauched = true;
            }

            // countdownTimer was just cleared, so it is non-null only if a branch above created
            // it. The listeners are added, and an immediate update fills the label without waiting
            // for the first tick.
            if (countdownTimer != null && isTimerLauched)
            {
                countdownTimer.AddEventListener("EVENT_ENDED", onCountdownEnded);
                countdownTimer.AddTickListener(OnUpdateTimer, TickInterval.SECOND_1);
                OnUpdateTimer(countdownTimer);
            }

            // No troops, or a troop type not listed below, shows the empty portrait.
            if (data.MyTroops == null)
            {
                iconTroop.spriteName = "troop_portrait_empty";
            }
            else
            {
                switch (data.MyTroops.TroopType)
                {
                    case TroopType.SOLDIER:
                        iconTroop.spriteName = "troop_portrait_soldier_0";
                        break;
                    case TroopType.HUNTER:
                        iconTroop.spriteName = "troop_portrait_hunter_0";
                        break;
                    case TroopType.LUMBERJACK:
                        iconTroop.spriteName = "troop_portrait_lumberjack_0";
                        break;
                    case TroopType.BLACKSMITH:
                        iconTroop.spriteName = "troop_portrait_blacksmith_0";
                        break;
                    case TroopType.ENGINEER:
                        iconTroop.spriteName = "troop_portrait_engineer_0";
                        break;
                    default:
                        iconTroop.spriteName = "troop_portrait_empty";
                        break;
                }
            }

            // Shown as soldiers over the player's territories, for example "4/6"; with no troops
            // the soldier count is 0.
            numberTroop.text = (data.MyTroops == null ? 0 : data.MyTroops.SoldiersCount).ToString() + "/" + data.MyTerritoriesCount.ToString();
            prestige.text = data.FoSPrestigePoints + "/" + data.PrestigePoints;
            factionTroop.text = data.FoSTotalTroopsCount + "/" + data.FoSTotalTerritoriesCount;
        }

        /// <summary>
        /// Shared handler for the faction-refresh and fight-collected events; it rebuilds the whole
        /// row from the data currently bound.
        /// </summary>
        private void OnRefreshSideSector()
        {
            Load();
        }

        /// <summary>
        /// The touched transform is ignored; the row reports itself.
        /// </summary>
        public void OnTouch(Transform transform)
        {
            if (OnSelect != null)
            {
                OnSelect(this);
            }
        }

        /// <summary>
        /// Clears the select callback and all cached providers. It does not touch the countdown or
        /// listenedSector, which OnDestroy releases before calling this.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            OnSelect = null;
            __localizer = null;
            __dateProvider = null;
            __countdownProvider = null;
            __factionsProvider = null;
            __sectorProvider = null;
            __troopLogicProvider = null;
        }

        /// <summary>
        /// Used three ways: as the countdown's EVENT_ENDED handler, as the first step of each
        /// in-sector load, and during OnDestroy. The listeners are removed before Dispose, and the
        /// field is set to null, so a later call skips straight to blanking the widgets.
        /// </summary>
        void onCountdownEnded()
        {
            if (countdownTimer != null)
            {
                countdownTimer.RemoveTickListener(OnUpdateTimer);
                countdownTimer.RemoveEventListener("EVENT_ENDED", onCountdownEnded);
                countdownTimer.Dispose();
                countdownTimer = null;
            }

            iconAttackDefense.spriteName = string.Empty;
            chrono.SetActive(false);
            time.text = string.Empty;
        }

        /// <summary>
        /// Reading _sectorProvider resolves it if it is not cached yet, so the null check fails
        /// only when the plugin itself returns null.
        /// </summary>
        public void OnDestroy()
        {
            onCountdownEnded();

            // Listeners are removed before Reset clears the cached sector provider.
            if (_sectorProvider != null)
            {
                _sectorProvider.RemoveEventListener("EVT_SECTOR_DID_REFRESH_SECTORS_OF_MY_FACTION", OnRefreshSideSector);
                __sectorProvider = null;
            }
            if (listenedSector != null)
            {
                listenedSector.RemoveEventListener("EVT_DID_COLLECT_FIGHT_ON_SECTOR", OnRefreshSideSector);
                listenedSector = null;
            }
            Reset();
        }
    }
}
