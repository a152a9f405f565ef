/*
 * Shows a reward table popup. It holds localized titles and explanations for the global
 * leaderboard, sector leaderboard and sector combat sections, three rows of top-ten and other
 * rewards from the faction provider's world leaderboard, and the sector leader's scout and
 * troop-sending duration percentages. Awake caches the widgets and localizer, Load fills them all
 * in one pass, and OnTouchYes hands the confirm button to the caller's OnYes.
 */
using SOLDERA.Utility;
using UnityEngine;

namespace SOLDERA.UI
{
    public class PopupSectorRewardTable : PopupBasic
    {
        public delegate void Callback(Popup popup);

        public PopupSectorRewardTable.Callback OnNo;
        public PopupSectorRewardTable.Callback OnYes;

        Com.NordeVo.Localization.ILocalizer localizer = null;

        private Transform root;

        /// <summary>
        /// The header row labels are rankTitle, top10Title and othersTitle; the Second, Third and
        /// Fourth pairs hold the reward values of three leaderboard rows.
        /// </summary>
        private UILabel titleLeaderboardGlobal         = null;
        private UISprite iconLeaderboardGlobal         = null;
        private UILabel explanationLeaderboardGlobal = null;
        private UILabel rankTitle                     = null;
        private UILabel top10Title                     = null;
        private UILabel othersTitle                 = null;
        private UILabel top10Second                 = null;
        private UILabel othersSecond                 = null;
        private UILabel top10Third                     = null;
        private UILabel othersThird                 = null;
        private UILabel top10Fourth                 = null;
        private UILabel othersFourth                 = null;
        private UILabel titleLeaderboardSector         = null;
        private UISprite iconLeaderboardSector         = null;
        private UILabel explanationLeaderboardSector = null;
        private UILabel scoutTime                     = null;
        private UILabel attackTime                     = null;
        private UILabel titleSectorCombat             = null;
        private UISprite iconSectorCombat             = null;
        private UILabel explanationSectorCombat     = null;

        /// <summary>
        /// Caches the localizer and every widget by child name once; Load uses both, so Awake must
        /// run before it.
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            root = gameObject.transform;

            localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>();


            titleLeaderboardGlobal = NGUIUtility.GetInstance().Find(root, "TitleLeaderboardGlobal").GetComponent<UILabel>();
            iconLeaderboardGlobal = NGUIUtility.GetInstance().Find(root, "IconLeaderboardGlobal").GetComponent<UISprite>();
            explanationLeaderboardGlobal = NGUIUtility.GetInstance().Find(root, "ExplanationLeaderboardGlobal").GetComponent<UILabel>();
            rankTitle = NGUIUtility.GetInstance().Find(root, "RankTitle").GetComponent<UILabel>();
            top10Title = NGUIUtility.GetInstance().Find(root, "Top10Title").GetComponent<UILabel>();
            othersTitle = NGUIUtility.GetInstance().Find(root, "OthersTitle").GetComponent<UILabel>();
            top10Second = NGUIUtility.GetInstance().Find(root, "Top10Second").GetComponent<UILabel>();
            othersSecond = NGUIUtility.GetInstance().Find(root, "OthersSecond").GetComponent<UILabel>();
            top10Third = NGUIUtility.GetInstance().Find(root, "Top10Third").GetComponent<UILabel>();
            othersThird = NGUIUtility.GetInstance().Find(root, "OthersThird").GetComponent<UILabel>();
            top10Fourth = NGUIUtility.GetInstance().Find(root, "Top10Fourth").GetComponent<UILabel>();
            othersFourth = NGUIUtility.GetInstance().Find(root, "OthersFourth").GetComponent<UILabel>();

            titleLeaderboardSector = NGUIUtility.GetInstance().Find(root, "TitleLeaderboardSector").GetComponent<UILabel>();
            iconLeaderboardSector = NGUIUtility.GetInstance().Find(root, "IconLeaderboardSector").GetComponent<UISprite>();
            explanationLeaderboardSector = NGUIUtility.GetInstance().Find(root, "ExplanationLeaderboardSector").GetComponent<UILabel>();
            scoutTime = NGUIUtility.GetInstance().Find(root, "ScoutTime").GetComponent<UILabel>();
            attackTime = NGUIUtility.GetInstance().Find(root, "AttackTime").GetComponent<UILabel>();

            titleSectorCombat = NGUIUtility.GetInstance().Find(root, "TitleSectorCombat").GetComponent<UILabel>();
            iconSectorCombat = NGUIUtility.GetInstance().Find(root, "IconSectorCombat").GetComponent<UISprite>();
            explanationSectorCombat = NGUIUtility.GetInstance().Find(root, "ExplanationSectorCombat").GetComponent<UILabel>();
        }


        /// <summary>
        /// Resolved from Plugin.Instance on first use and cached; a value assigned to the public
        /// field beforehand is used as-is.
        /// </summary>
        private Faction.IFactionsProvider _factionsProvider
        {
            get
            {
                if (__factionsProvider != null) return __factionsProvider;
                return __factionsProvider = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Faction.IFactionsProvider>();
            }
        }

        public Faction.IFactionsProvider __factionsProvider;

        /// <summary>
        /// Fills the fixed texts and icons first, then the values read from the faction provider.
        /// </summary>
        public override void Load()
        {
            base.Load();

            SetTitle(localizer.GetLocalizedText("POPUP_SECTOR_REWARD_TABLE_TITLE", "REWARD TABLE"));

            titleLeaderboardGlobal.text = localizer.GetLocalizedText("POPUP_SECTOR_REWARD_TABLE_GLOBAL_LEADERBOARD_TITLE", "Global Leaderboard");
            // The icons use fixed sprite names rather than localized or provider data.
            iconLeaderboardGlobal.spriteName = "packs_sc_1";
            explanationLeaderboardGlobal.text = localizer.GetLocalizedText("POPUP_SECTOR_REWARD_TABLE_GLOBAL_LEADERBOARD_MESSAGE", "Explanation global leaderboard");

            rankTitle.text = localizer.GetLocalizedText("POPUP_SECTOR_REWARD_TABLE_RANK_TITLE", "Rank");
            top10Title.text = localizer.GetLocalizedText("POPUP_SECTOR_REWARD_TABLE_TOP10_TITLE", "Top 10");
            othersTitle.text = localizer.GetLocalizedText("POPUP_SECTOR_REWARD_TABLE_OTHERS_TITLE", "Others");

            titleLeaderboardSector.text = localizer.GetLocalizedText("POPUP_SECTOR_REWARD_TABLE_SECTOR_LEADERBOARD_TITLE", "Sector Leaderboard");
            iconLeaderboardSector.spriteName = "vehicle_troops_transport_4";
            explanationLeaderboardSector.text = localizer.GetLocalizedText("POPUP_SECTOR_REWARD_TABLE_SECTOR_LEADERBOARD_MESSAGE", "Explanation sector leaderboard");

            titleSectorCombat.text = localizer.GetLocalizedText("POPUP_SECTOR_REWARD_TABLE_SECTOR_COMBAT_TITLE", "Sector Combat");
            iconSectorCombat.spriteName = "icon_tc";
            explanationSectorCombat.text = localizer.GetLocalizedText("POPUP_SECTOR_REWARD_TABLE_SECTOR_COMBAT_MESSAGE", "Explanation sector combat");

            // The returned enumerator starts before its first element, so MoveNext must be called
            // before each read of Current. The first three entries, in enumeration order, fill
            // rows Second, Third and Fourth, and any further entries are not shown.
            var globalLeaderboardRewards = _factionsProvider.GetFactionWorldLeaderboardRewards();

            // A single sector-leader reward record that supplies the two percentage values at the
            // end of Load.
            var sectorLeaderReward = _factionsProvider.FactionSectorLeaderReward;

            globalLeaderboardRewards.MoveNext();

            // Each row shows the top-ten reward and the reward for the other ranks as plain
            // numbers.
            top10Second.text = globalLeaderboardRewards.Current.TopTenRewardSC.ToString();
            othersSecond.text = globalLeaderboardRewards.Current.OthersRewardSC.ToString();

            globalLeaderboardRewards.MoveNext();

            top10Third.text = globalLeaderboardRewards.Current.TopTenRewardSC.ToString();
            othersThird.text = globalLeaderboardRewards.Current.OthersRewardSC.ToString();

            globalLeaderboardRewards.MoveNext();

            top10Fourth.text = globalLeaderboardRewards.Current.TopTenRewardSC.ToString();
            othersFourth.text = globalLeaderboardRewards.Current.OthersRewardSC.ToString();

            // The percentages are already display values and go straight into the text, so 25
            // gives "25%" with the fallback format. The scout duration fills scoutTime and the
            // troop-sending duration fills attackTime.
            scoutTime.text = localizer.GetLocalizedText("POPUP_SECTOR_REWARD_TABLE_SCOUT_TIME_VALUE", new string[] { sectorLeaderReward.ScoutDurationPercentageToDisplay.ToString() }, "{0}%");
            attackTime.text = localizer.GetLocalizedText("POPUP_SECTOR_REWARD_TABLE_SEND_TROOPS_DURATION_VALUE", new string[] { sectorLeaderReward.SendTroopsDurationPercentageToDisplay.ToString() }, "{0}%");
        }

        /// <summary>
        /// Passes the confirm button to OnYes with this popup; with no handler set, the tap does
        /// nothing.
        /// </summary>
        public void OnTouchYes(Transform transform)
        {
            if (OnYes != null)
            {
                OnYes(this);
            }
        }

        /// <summary>
        /// Drops both callbacks so the destroyed popup keeps no references to whoever set them.
        /// </summary>
        public override void OnDestroy()
        {
            OnNo = null;
            OnYes = null;

            base.OnDestroy();
        }
    }
}
