/*
 * Asks for confirmation of an attack on a sector, comparing two sides. The left column comes from
 * the sector's own FoS values and the right column from its FactionAbove. Load fills the blazons,
 * names, ranks, prestige and troop stats. If the sector's shield end time is still in the future,
 * Load starts a countdown to it that updates the chrono label every second until the countdown
 * ends; otherwise it shows a fixed localized duration. The buttons forward to optional callbacks,
 * and OnDestroy clears those callbacks and releases the countdown.
 */
using System;
using UnityEngine;

using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using SOLDERA.Map;
using SOLDERA.Map.UI;
using SOLDERA.Timer;
using SOLDERA.UI;
using SOLDERA.Utility;

using Faction;

namespace SOLDERA.UI
{
    public class PopupSectorConfirmAttack : PopupBasic
    {
        /// <summary>
        /// Callbacks receive this popup, so the caller decides whether to hide it.
        /// </summary>
        public delegate void Callback(Popup popup);

        public Callback OnNo;
        public Callback OnYes;

        ILocalizer localizer;
        Transform root;
        UILabel noLabel;
        UILabel yesLabel;

        Transform blazonLeft;
        UILabel factionNameLeft;
        UILabel rankLeft;
        UILabel prestigeLeft;

        Transform blazonRight;
        UILabel factionNameRight;
        UILabel rankRight;
        UILabel prestigeRight;

        UILabel numberLeft;
        UILabel attackLeft;
        UILabel defenseLeft;
        UILabel speedLeft;

        UILabel numberRight;
        UILabel attackRight;
        UILabel defenseRight;
        UILabel speedRight;

        UILabel localization;

        UILabel titlePanel;
        UILabel chrono;
        UISprite iconTimer;

        /// <summary>
        /// Set only in the shield branch of Load, and released and nulled by onCountdownEnded.
        /// </summary>
        Countdown countdownTimer;

        /// <summary>
        /// Backing fields for the lazily resolved properties below.
        /// </summary>
        public ICountdownProvider __countdownProvider;
        public IFactionsProvider __factionsProvider;
        private IDateProvider __dates;

        public PopupSectorConfirmAttack()
             : base()
        {

        }

        private ICountdownProvider _countdownProvider
        {
            get
            {
                if (__countdownProvider != null)
                {
                    return __countdownProvider;
                }

                return __countdownProvider = Plugin.Instance.GetGameActor<ICountdownProvider>();
            }
        }

        private IFactionsProvider _factionsProvider
        {
            get
            {
                if (__factionsProvider != null)
                {
                    return __factionsProvider;
                }

                return __factionsProvider = Plugin.Instance.GetGameActor<IFactionsProvider>();
            }
        }

        private IDateProvider _dates
        {
            get
            {
                if (__dates != null)
                {
                    return __dates;
                }

                return __dates = Plugin.Instance.GetGameActor<IDateProvider>();
            }
        }

        /// <summary>
        /// Every named child must exist in the prefab, or the GetComponent call on the missing
        /// lookup fails. The localizer is fetched here rather than lazily, so Load must run after
        /// Awake.
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            root = gameObject.transform;

            noLabel = NGUIUtility.GetInstance().Find(root, "NoLabel").GetComponent<UILabel>();
            yesLabel = NGUIUtility.GetInstance().Find(root, "YesLabel").GetComponent<UILabel>();

            blazonLeft = NGUIUtility.GetInstance().Find(root, "BlazonLeft");
            factionNameLeft = NGUIUtility.GetInstance().Find(root, "FactionNameLeft").GetComponent<UILabel>();
            rankLeft = NGUIUtility.GetInstance().Find(root, "RankLeft").GetComponent<UILabel>();
            prestigeLeft = NGUIUtility.GetInstance().Find(root, "PrestigeLeft").GetComponent<UILabel>();

            blazonRight = NGUIUtility.GetInstance().Find(root, "BlazonRight");
            factionNameRight = NGUIUtility.GetInstance().Find(root, "FactionNameRight").GetComponent<UILabel>();
            rankRight = NGUIUtility.GetInstance().Find(root, "RankRight").GetComponent<UILabel>();
            prestigeRight = NGUIUtility.GetInstance().Find(root, "PrestigeRight").GetComponent<UILabel>();

            numberLeft = NGUIUtility.GetInstance().Find(root, "NumberLeft").GetComponent<UILabel>();
            attackLeft = NGUIUtility.GetInstance().Find(root, "AttackLeft").GetComponent<UILabel>();
            defenseLeft = NGUIUtility.GetInstance().Find(root, "DefenseLeft").GetComponent<UILabel>();
            speedLeft = NGUIUtility.GetInstance().Find(root, "SpeedLeft").GetComponent<UILabel>();
            
            numberRight = NGUIUtility.GetInstance().Find(root, "NumberRight").GetComponent<UILabel>();
            attackRight = NGUIUtility.GetInstance().Find(root, "AttackRight").GetComponent<UILabel>();
            defenseRight = NGUIUtility.GetInstance().Find(root, "DefenseRight").GetComponent<UILabel>();
            speedRight = NGUIUtility.GetInstance().Find(root, "SpeedRight").GetComponent<UILabel>();

            localization = NGUIUtility.GetInstance().Find(root, "Localization").GetComponent<UILabel>();

            titlePanel = NGUIUtility.GetInstance().Find(root, "TitlePanel").GetComponent<UILabel>();
            chrono = NGUIUtility.GetInstance().Find(root, "Chrono").GetComponent<UILabel>();
            iconTimer = NGUIUtility.GetInstance().Find(root, "IconChrono").GetComponent<UISprite>();

            localizer = Plugin.Instance.GetGameActor<ILocalizer>();
        }

        public override void Load()
        {
            base.Load();

            SetTitle(localizer.GetLocalizedText("POPUP_SECTOR_CONFIRM_ATTACK_TITLE", "ATTACK CONFIRMATION"));

            // The popup data must be an ISector, or the cast throws.
            ISector sector = (ISector)GetData();
            IFactionOnSector myFaction = sector.FactionAbove;

            // A fresh blazon prefab is instantiated under each anchor and reset to the anchor's
            // origin at unit scale.
            GameObject prefab = Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject;

            prefab.transform.parent = blazonLeft;
            prefab.transform.localPosition = Vector3.zero;
            prefab.transform.localScale = Vector3.one;

            UIBlazon blazonUI = prefab.GetComponent<UIBlazon>();
            blazonUI.SetData(sector.FoSBlazonId);
            

            factionNameLeft.text = sector.FoSName;
            // The rank index is zero-based and is shown one higher; index 0 becomes "1e" with the
            // fallback format.
            rankLeft.text = localizer.GetLocalizedText("SECTORS_RANK_LETTER", new string[] { (sector.FoSRankIndex + 1).ToString() }, "{0}e");
            // Shows the faction's prestige over the sector's prestige, for example "120/500". The
            // right column below uses the same sector total as the denominator.
            prestigeLeft.text = localizer.GetLocalizedText("SECTORS_PANEL_TAB_DETAILS_FACTION_ITEM_PRESTIGE", new string[] { sector.FoSPrestigePoints.ToString(), sector.PrestigePoints.ToString() }, "{0}/{1}");


            prefab = Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject;

            prefab.transform.parent = blazonRight;
            prefab.transform.localPosition = Vector3.zero;
            prefab.transform.localScale = Vector3.one;

            blazonUI = prefab.GetComponent<UIBlazon>();
            blazonUI.SetData(myFaction.FoSBlazonId);
            

            factionNameRight.text = myFaction.FoSName;
            rankRight.text = localizer.GetLocalizedText("SECTORS_RANK_LETTER", new string[] { (myFaction.FoSRankIndex + 1).ToString() }, "{0}e");
            prestigeRight.text = localizer.GetLocalizedText("SECTORS_PANEL_TAB_DETAILS_FACTION_ITEM_PRESTIGE", new string[] { myFaction.FoSPrestigePoints.ToString(), sector.PrestigePoints.ToString() }, "{0}/{1}");

            numberLeft.text = sector.FoSTotalTroopsCount.ToString();
            attackLeft.text = sector.FoSAverageAttack.ToString();
            defenseLeft.text = sector.FoSAverageLifePoints.ToString();
            speedLeft.text = sector.FoSAverageSpeed.ToString();

            numberRight.text = myFaction.FoSTotalTroopsCount.ToString();
            // On the right side only the troop count is revealed; attack, defense and speed are
            // shown as "*".
            attackRight.text = "*";
            defenseRight.text = "*";
            speedRight.text = "*";

            // The shield counts as active only while its end timestamp is later than the
            // provider's current UTC timestamp.
            if (sector.ShieldEndTimestampUtc > _dates.SafeNowTimestampUTC)
            {
                titlePanel.text = localizer.GetLocalizedText("POPUP_SECTOR_CONFIRM_ATTACK_SHIELD_MESSAGE", "Your shield will be disabled in");
                iconTimer.spriteName = "icon_shield";
                // Counts down from the current time to the shield's end, converted from the
                // timestamp to a UTC date.
                countdownTimer = _countdownProvider.GetCountdown(_dates.SafeNowUTC, DateUtils.DateUTCFromTimestamp(sector.ShieldEndTimestampUtc), false);
            }
            else
            {
                titlePanel.text = localizer.GetLocalizedText("POPUP_SECTOR_CONFIRM_ATTACK_NO_SHIELD_MESSAGE", "Confirm to launch the attack in");
                // No countdown is created in this branch, so the chrono keeps this fixed localized
                // text.
                chrono.text = localizer.GetLocalizedText("POPUP_SECTOR_CONFIRM_ATTACK_CHRONO_ATTACK", "10m00s");
                iconTimer.spriteName = "icon_clock";
            }

            // Registers the end listener and a one-second tick, then updates once at once so the
            // chrono is filled before the first tick.
            if (countdownTimer != null)
            {
                countdownTimer.AddEventListener("EVENT_ENDED", onCountdownEnded);
                countdownTimer.AddTickListener(OnUpdateTimer, TickInterval.SECOND_1);
                OnUpdateTimer(countdownTimer);
            }

            localization.text = sector.GetSectorName(localizer);

            noLabel.text = localizer.GetLocalizedText("BUTTON_CANCEL", "CANCEL");
            yesLabel.text = localizer.GetLocalizedText("BUTTON_CONFIRM", "CONFIRM");
        }

        private void OnUpdateTimer(Countdown countdown)
        {
            // The cast drops fractions of a second; for example, 125.7 seconds remaining is shown
            // from 125.
            TimeSpan time = DateUtils.GetSecondsToTimeSpan((int)countdown.GetTimeSpanToEnd().TotalSeconds);

            chrono.text = _dates.GetTimeSpanToLocalizedString(time);
        }

        /// <summary>
        /// The callback is optional, and the popup does not hide itself here.
        /// </summary>
        public void OnTouchNo(Transform transform)
        {
            if (OnNo != null)
            {
                OnNo(this);
            }
        }

        public void OnTouchYes(Transform transform)
        {
            if (OnYes != null)
            {
                OnYes(this);
            }
        }

        /// <summary>
        /// The null check lets this run safely more than once; OnDestroy calls it to release a
        /// countdown that has not ended yet.
        /// </summary>
        private void onCountdownEnded()
        {
            if (countdownTimer != null)
            {
                countdownTimer.RemoveTickListener(OnUpdateTimer);
                countdownTimer.RemoveEventListener("EVENT_ENDED", onCountdownEnded);
                countdownTimer.Dispose();
                countdownTimer = null;
            }
        }

        public override void OnDestroy()
        {
            // Clearing the callbacks drops the references to the caller's handlers once the popup
            // is gone.
            OnNo = null;
            OnYes = null;
            onCountdownEnded();

            base.OnDestroy();
        }
    }
}
