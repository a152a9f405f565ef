/*
 * Shows the outcome of a faction sector fight: a win or lose banner, both factions' blazons, names
 * and ranks with the attacker on the left, side-by-side troop stats, and the player's faction and
 * troop changes. Load either renders an ISectorFight taken straight from GetData, or, when
 * isFromChat is set, treats GetData as a fight id, requests the result over the front dispatcher,
 * shows the loader and waits. A success event reaches OnRefresh, which stores the result, clears
 * isFromChat and calls Load again to render; a failure event hides the popup. Awake must run
 * first, since Load uses the widgets and localizer it caches.
 */
using System;
using UnityEngine;
using Faction;
using SOLDERA.Map;
using SOLDERA.Utility;
using Troops;
using UnityEngine.Analytics;

namespace SOLDERA.UI
{
    public class PopupSectorResultFight : PopupBasic
    {
        /// <summary>
        /// Handler type for the yes and no buttons; it receives this popup as its argument.
        /// </summary>
        public delegate void Callback(Popup popup);

        public PopupSectorResultFight.Callback OnNo;
        public PopupSectorResultFight.Callback OnYes;
        /// <summary>
        /// Selects how Load reads GetData: false means an ISectorFight, true means a boxed long
        /// fight id that must be fetched first. OnRefresh resets it to false.
        /// </summary>
        public bool isFromChat = false;

        /// <summary>
        /// Sector sent with the fight id in the chat path; it must be set before Load when
        /// isFromChat is true, or -1 is sent.
        /// </summary>
        public long sectorId = -1;

        Com.NordeVo.Localization.ILocalizer localizer = null;

        private Transform root;

        private UI2DSprite banner;
        /// <summary>
        /// Both sprites are loaded once in Awake; Load assigns one of them to banner depending on
        /// whether the player's side won.
        /// </summary>
        private Sprite    winBanner;
        private Sprite    loseBanner;

        private UILabel resultLabel;

        private Transform mainTransform;
        /// <summary>
        /// Shown instead of mainTransform while a chat-requested result is pending; OnShowLoader
        /// toggles its Animation, Message and Button children.
        /// </summary>
        private Transform loaderTransform;
        private Transform loaderAnimation;
        private Transform loaderMessage;
        private Transform loaderButton;

        private Transform blazonLeft;
        private UILabel   factionNameLeft;
        private UILabel   rankLeft;

        private Transform blazonRight;
        private UILabel   factionNameRight;
        private UILabel   rankRight;

        /// <summary>
        /// Each stat container holds CountLeft and CountRight labels plus CountLeftMin and
        /// CountRightMin variants, and setDataForStatFrame chooses between them.
        /// </summary>
        private Transform numberContainer;
        private Transform attackContainer;
        private Transform defenseContainer;
        private Transform speedContainer;

        private UILabel numberLeft;
        private UILabel attackLeft;
        private UILabel defenseLeft;
        private UILabel speedLeft;
        private UILabel numberRight;
        private UILabel attackRight;
        private UILabel defenseRight;
        private UILabel speedRight;

        private UILabel localization;
        private UILabel time;

        private UILabel titleFaction;
        private UILabel troopFaction;
        private UISprite rankSprite;
        private UILabel rank;
        private UILabel prestige;

        private UILabel titlePlayer;
        private UILabel troop;
        private UISprite troopSprite;
        private UIRatingBar level;
        /// <summary>
        /// Request payload reused for every chat-path fetch; Load overwrites SectorId and FightId
        /// before each dispatch.
        /// </summary>
        private FactionEvent evt = new FactionEvent();

        private UILabel yesLabel;

        /// <summary>
        /// Caches every widget by child name, plus the two banner sprites, once, so Load can run
        /// repeatedly without lookups. The loader parts are found with FindChild, so they must be
        /// direct children of Loader.
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            root = gameObject.transform;

            banner     = NGUIUtility.GetInstance().Find(root, "Banner").GetComponent<UI2DSprite>();
            winBanner  = Resources.Load("Graphics/UI/banner_win" , typeof(Sprite)) as Sprite;
            loseBanner = Resources.Load("Graphics/UI/banner_loose", typeof(Sprite)) as Sprite;

            resultLabel = NGUIUtility.GetInstance().Find(root, "ResultLabel").GetComponent<UILabel>();

            mainTransform   = NGUIUtility.GetInstance().Find(root, "Main");
            loaderTransform = NGUIUtility.GetInstance().Find(root, "Loader");
            loaderAnimation = loaderTransform.FindChild("Animation");
            loaderMessage = loaderTransform.FindChild("Message");
            loaderButton   = loaderTransform.FindChild("Button");

            blazonLeft      = NGUIUtility.GetInstance().Find(root, "BlazonLeft");
            factionNameLeft = NGUIUtility.GetInstance().Find(root, "FactionNameLeft").GetComponent<UILabel>();
            rankLeft        = NGUIUtility.GetInstance().Find(root, "RankLeft").GetComponent<UILabel>();

            blazonRight      = NGUIUtility.GetInstance().Find(root, "BlazonRight");
            factionNameRight = NGUIUtility.GetInstance().Find(root, "FactionNameRight").GetComponent<UILabel>();
            rankRight        = NGUIUtility.GetInstance().Find(root, "RankRight").GetComponent<UILabel>();

            numberContainer  = NGUIUtility.GetInstance().Find(root, "NumberContainer");
            attackContainer  = NGUIUtility.GetInstance().Find(root, "AttackContainer");
            defenseContainer = NGUIUtility.GetInstance().Find(root, "DefenseContainer");
            speedContainer   = NGUIUtility.GetInstance().Find(root, "SpeedContainer");

            // The same child names exist in each container, so the search is scoped to the
            // container rather than to root.
            numberLeft  = NGUIUtility.GetInstance().Find(numberContainer , "CountLeft").GetComponent<UILabel>();
            attackLeft  = NGUIUtility.GetInstance().Find(attackContainer , "CountLeft").GetComponent<UILabel>();
            defenseLeft = NGUIUtility.GetInstance().Find(defenseContainer, "CountLeft").GetComponent<UILabel>();
            speedLeft   = NGUIUtility.GetInstance().Find(speedContainer  , "CountLeft").GetComponent<UILabel>();
            numberRight  = NGUIUtility.GetInstance().Find(numberContainer , "CountRight").GetComponent<UILabel>();
            attackRight  = NGUIUtility.GetInstance().Find(attackContainer , "CountRight").GetComponent<UILabel>();
            defenseRight = NGUIUtility.GetInstance().Find(defenseContainer, "CountRight").GetComponent<UILabel>();
            speedRight   = NGUIUtility.GetInstance().Find(speedContainer  , "CountRight").GetComponent<UILabel>();

            localization = NGUIUtility.GetInstance().Find(root, "Localization").GetComponent<UILabel>();
            time         = NGUIUtility.GetInstance().Find(root, "Time").GetComponent<UILabel>();

            titleFaction = NGUIUtility.GetInstance().Find(root, "TitleFaction").GetComponent<UILabel>();
            troopFaction = NGUIUtility.GetInstance().Find(root, "TroopFaction").GetComponent<UILabel>();
            rankSprite = NGUIUtility.GetInstance().Find(root, "IconRank").GetComponent<UISprite>();
            rank       = NGUIUtility.GetInstance().Find(root, "Rank" ).GetComponent<UILabel>();
            prestige   = NGUIUtility.GetInstance().Find(root, "Prestige").GetComponent<UILabel>();

            titlePlayer = NGUIUtility.GetInstance().Find(root, "TitlePlayer").GetComponent<UILabel>();
            troop = NGUIUtility.GetInstance().Find(root, "Troop").GetComponent<UILabel>();
            troopSprite = NGUIUtility.GetInstance().Find(root, "IconTroop").GetComponent<UISprite>();

            level = NGUIUtility.GetInstance().Find(root, "Level").GetComponent<UIRatingBar>();

            yesLabel = NGUIUtility.GetInstance().Find(root, "YesLabel").GetComponent<UILabel>();

            localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
        }


        /// <summary>
        /// Swaps the main panel for the loader. retry true shows the message and button and hides
        /// the animation; false shows only the animation, which is what Load uses while waiting for
        /// the fight result.
        /// </summary>
        public void OnShowLoader(bool retry)
        {
            mainTransform.gameObject.SetActive(false);
            loaderTransform.gameObject.SetActive(true);

            if(retry)
            {
                loaderMessage.gameObject.SetActive(true);
                loaderButton.gameObject.SetActive(true);
                loaderAnimation.gameObject.SetActive(false);
            }
            else
            {
                loaderMessage.gameObject.SetActive(false);
                loaderButton.gameObject.SetActive(false);
                loaderAnimation.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Restores the main panel; Load calls it first so that the render after OnRefresh replaces
        /// the loader with the result.
        /// </summary>
        public void OnHideLoader()
        {
            mainTransform.gameObject.SetActive(true);
            loaderTransform.gameObject.SetActive(false);
        }

        /// <summary>
        /// Resolved from the plugin on first use and cached in __factionsProvider; a value assigned
        /// to the public field beforehand is used as-is.
        /// </summary>
        private Faction.IFactionsProvider _factionsProvider
        {
            get
            {
                if (__factionsProvider != null) return __factionsProvider;
                return __factionsProvider = _plugin.GetGameActor<Faction.IFactionsProvider>();
            }
        }

        public Faction.IFactionsProvider __factionsProvider;

        /// <summary>
        /// Same lazy caching as _factionsProvider, backed by __sectorProvider.
        /// </summary>
        private SOLDERA.Map.ISectorProvider _sectorProvider
        {
            get
            {
                if (__sectorProvider != null) return __sectorProvider;
                return __sectorProvider = _plugin.GetGameActor<SOLDERA.Map.ISectorProvider>();
            }
        }

        public SOLDERA.Map.ISectorProvider __sectorProvider;

        /// <summary>
        /// Caches Plugin.Instance on first access; the other lazy properties resolve through it.
        /// </summary>
        private Com.NordeVo.Core.Plugin _plugin
        {
            get
            {
                if (null != __plugin) return __plugin;
                return __plugin = Com.NordeVo.Core.Plugin.Instance;
            }
        }


        private Com.NordeVo.Core.Plugin __plugin;

        /// <summary>
        /// Lazily cached front dispatcher, used to send the fight result request; the time
        /// formatting call in Load goes through Plugin.Instance directly.
        /// </summary>
        private Com.NordeVo.Core.Event.IEventDispatcher FrontDispatcher
        {
            get
            {
                if (frontDispatcher != null) return frontDispatcher;
                return frontDispatcher = _plugin.FrontDispatcher;
            }
        }


        public Com.NordeVo.Core.Event.IEventDispatcher frontDispatcher;

        /// <summary>
        /// Renders the fight in one pass: it decides which side the player is on, picks the banner,
        /// and fills both faction columns, the stats, and the player's faction and troop summary.
        /// In the chat path it only sends the request and returns, and rendering happens in the
        /// later Load called from OnRefresh.
        /// </summary>
        public override void Load()
        {
            base.Load();

            OnHideLoader();

            ISectorFight fight = null;

            if(isFromChat == false)
            {
                fight = GetData() as ISectorFight;
            }
            else
            {
                // In this path GetData must hold a boxed long; a value of any other type fails
                // this cast.
                long fightID = (long)GetData();

                evt.SectorId = sectorId;
                evt.FightId  = fightID;

                FrontDispatcher.DispatchEvent("EVT_CTR_FACTION_GET_FIGHT_RESULT", evt);

                // Whichever of OnRefresh or OnErrorRefresh fires removes both listeners, and
                // OnDestroy removes them again if the popup closes first.
                _factionsProvider.AddEventListener("EVT_FACTION_DID_PROCESS_FIGHT_RESULT", OnRefresh);
                _factionsProvider.AddEventListener("EVT_FACTION_DID_FAIL_FIGHT_RESULT", OnErrorRefresh);

                // false selects the waiting animation rather than the retry message and button.
                OnShowLoader(false);

                return;
            }

            IFactionInFight attackFaction = fight.AttackingFaction;
            IFactionInFight defenseFaction = fight.DefendingFaction;

            //attack is always on the left

            IFactionInFight factionInFight = defenseFaction;

            // The player counts as the attacker only when the tags compare equal; every other
            // case, including a tag that matches neither side, is treated as the defender. A win
            // is counted only for the two victory results of the player's own side, so an attacker
            // who sees DEFENSE_VICTORY gets DEFEAT.
            if(_factionsProvider.MyFaction.FactionTag.CompareTo(attackFaction.FactionTag) == 0)
            {
                factionInFight = attackFaction;

                if(fight.ResultType == FactionFightResultType.FACTION_FIGHT_RESULT_TYPE_ATTACK_VICTORY
                || fight.ResultType == FactionFightResultType.FACTION_FIGHT_RESULT_TYPE_ATTACK_VICTORY_FORFEIT)
                {
                    banner.sprite2D = winBanner;
                    resultLabel.text = localizer.GetLocalizedText("LABEL_VICTORY", "VICTORY");
                }
                else
                {
                    banner.sprite2D = loseBanner;
                    resultLabel.text = localizer.GetLocalizedText("LABEL_DEFEAT", "DEFEAT");
                }
            } 
            else
            {
                if (fight.ResultType == FactionFightResultType.FACTION_FIGHT_RESULT_TYPE_DEFENSE_VICTORY
                    || fight.ResultType == FactionFightResultType.FACTION_FIGHT_RESULT_TYPE_DEFENSE_VICTORY_FORFEIT)
                {
                    banner.sprite2D = winBanner;
                    resultLabel.text = localizer.GetLocalizedText("LABEL_VICTORY", "VICTORY");
                }
                else
                {
                    banner.sprite2D = loseBanner;
                    resultLabel.text = localizer.GetLocalizedText("LABEL_DEFEAT", "DEFEAT");
                }
            }
            GameObject instance;
            UIBlazon blazon;

            // A fresh BlazonUI prefab is parented under each anchor, and then its local position
            // and scale are reset so it sits on the anchor at unit scale.
            instance = Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject;
            instance.transform.parent = blazonLeft;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            blazon = instance.GetComponent<UIBlazon>();
            blazon.SetData(attackFaction.BlazonId);

            factionNameLeft.text = attackFaction.FactionName;
            // RankIndexBefore is zero-based and shown plus one: index 0 becomes 1, which the
            // fallback format turns into "( 1e )".
            rankLeft.text = "( " +
                localizer.GetLocalizedText("SECTORS_RANK_LETTER",
                new string[] { (attackFaction.RankIndexBefore + 1).ToString() }, "{0}e")
                + " )";

            instance = Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject;
            instance.transform.parent = blazonRight;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            blazon = instance.GetComponent<UIBlazon>();
            blazon.SetData(defenseFaction.BlazonId);

            factionNameRight.text = defenseFaction.FactionName;
            rankRight.text = "( " +
                localizer.GetLocalizedText("SECTORS_RANK_LETTER",
                new string[] { (defenseFaction.RankIndexBefore + 1).ToString() }, "{0}e")
                + " )";

            // Both branches put the attacker's figures on the left and the defender's on the
            // right, matching the blazon placement.
            if(factionInFight == attackFaction)
            {
                numberLeft.text  = factionInFight.TotalTroopsCountBefore.ToString();
                attackLeft.text  = factionInFight.TotalAverageAbilities.Attack.ToString();
                defenseLeft.text = factionInFight.TotalAverageAbilities.Defense.ToString();
                speedLeft.text   = factionInFight.TotalAverageAbilities.Speed.ToString();
                numberRight.text  = defenseFaction.TotalTroopsCountBefore.ToString();
                attackRight.text  = defenseFaction.TotalAverageAbilities.Attack.ToString();
                defenseRight.text = defenseFaction.TotalAverageAbilities.Defense.ToString();
                speedRight.text   = defenseFaction.TotalAverageAbilities.Speed.ToString();
            }
            else
            {
                numberLeft.text  = attackFaction.TotalTroopsCountBefore.ToString();
                attackLeft.text  = attackFaction.TotalAverageAbilities.Attack.ToString();
                defenseLeft.text = attackFaction.TotalAverageAbilities.Defense.ToString();
                speedLeft.text   = attackFaction.TotalAverageAbilities.Speed.ToString();
                numberRight.text  = factionInFight.TotalTroopsCountBefore.ToString();
                attackRight.text  = factionInFight.TotalAverageAbilities.Attack.ToString();
                defenseRight.text = factionInFight.TotalAverageAbilities.Defense.ToString();
                speedRight.text   = factionInFight.TotalAverageAbilities.Speed.ToString();
            }

            // Rewrites each stat pair through the full and Min label variants so that the larger
            // and smaller values are styled apart.
            setDataForStatFrame(numberContainer,  attackFaction.TotalTroopsCountBefore, defenseFaction.TotalTroopsCountBefore);
            setDataForStatFrame(attackContainer , attackFaction.TotalAverageAbilities.Attack, defenseFaction.TotalAverageAbilities.Attack);
            setDataForStatFrame(defenseContainer, attackFaction.TotalAverageAbilities.Defense, defenseFaction.TotalAverageAbilities.Defense);
            setDataForStatFrame(speedContainer  , attackFaction.TotalAverageAbilities.Speed, defenseFaction.TotalAverageAbilities.Speed);

            titleFaction.text = localizer.GetLocalizedText("POPUP_SECTOR_RESULT_FIGHT_FACTION_TITLE", "Your faction:");
            // Shows troops after the fight and the change, After minus Before. With 100 before and
            // 80 after, the arguments are 80 and -20, which the fallback renders as
            // "80[fe1200](-20)[-]", an NGUI colour tag around the change.
            troopFaction.text = localizer.GetLocalizedText("POPUP_SECTOR_RESULT_FIGHT_FACTION_TROOPS",
                new string[] {
                factionInFight.TotalTroopsCountAfter.ToString(),
                (factionInFight.TotalTroopsCountAfter - factionInFight.TotalTroopsCountBefore).ToString()
                }, "{0}[fe1200]({1})[-]");

            // A lower index is a better rank, so Before minus After above zero means a climb.
            // Index 4 to 2 gives 2, which takes this branch with the green up icon and shows rank
            // 3. A value below zero takes the red down branch; zero shows the blue equal marker.
            if(factionInFight.RankIndexBefore - factionInFight.RankIndexAfter > 0)
            {
                rank.text = localizer.GetLocalizedText("POPUP_SECTOR_RESULT_FIGHT_FACTION_RANK_UP",
                    new string[] {
                    (factionInFight.RankIndexAfter + 1).ToString(),
                    (factionInFight.RankIndexBefore - factionInFight.RankIndexAfter + 1).ToString()
                    }, "{0}[5ff500](+{1})[-]");
                // Prestige is shown as the new total with After minus Before beside it: 120 before
                // and 150 after gives 150 and 30.
                prestige.text = localizer.GetLocalizedText("POPUP_SECTOR_RESULT_FIGHT_FACTION_PRESTIGE_UP",
                    new string[] {
                    factionInFight.PrestigePointsAfter.ToString(),
                    (factionInFight.PrestigePointsAfter - factionInFight.PrestigePointsBefore).ToString()
                    }, "{0}[5ff500](+{1})[-]");
                rankSprite.spriteName = "icon_up_green";
            }
            else if(factionInFight.RankIndexBefore - factionInFight.RankIndexAfter < 0)
            {
                rank.text = localizer.GetLocalizedText("POPUP_SECTOR_RESULT_FIGHT_FACTION_RANK_DOWN",
                    new string[] {
                    (factionInFight.RankIndexAfter + 1).ToString(),
                    (factionInFight.RankIndexBefore - factionInFight.RankIndexAfter + 1).ToString()
                    }, "{0}[fe1200]({1})[-]");
                prestige.text = localizer.GetLocalizedText("POPUP_SECTOR_RESULT_FIGHT_FACTION_PRESTIGE_DOWN",
                    new string[] {
                    factionInFight.PrestigePointsAfter.ToString(),
                    (factionInFight.PrestigePointsAfter - factionInFight.PrestigePointsBefore).ToString()
                    }, "{0}[fe1200]({1})[-]");
                rankSprite.spriteName = "icon_down_red";
            }
            else
            {
                // Equal ranks skip the localizer and build the text directly, with a blue "(=)"
                // marker in NGUI colour tags.
                rank.text = (factionInFight.RankIndexAfter + 1).ToString() + "[308cf3](=)[-]";
                prestige.text = factionInFight.PrestigePointsAfter.ToString() + "[308cf3](=)[-]";
                rankSprite.spriteName = "icon_equal_blue";
            }

            localization.text = _sectorProvider.GetSector(fight.SectorId).GetSectorName(localizer);
            // The time formatter fills timeEvt.Strings inside DispatchEvent, and Strings[0] is
            // read right after, so the handler must answer synchronously.
            TimeToStringEvent timeEvt = new TimeToStringEvent(new long[]{ fight.FightTimestampUtc });
            Com.NordeVo.Core.Plugin.Instance.FrontDispatcher.DispatchEvent("EVT_CTR_TIME_TO_STRING_PROCESS_DATA", timeEvt);
            time.text = timeEvt.Strings[0];


            titlePlayer.text = localizer.GetLocalizedText("POPUP_SECTOR_RESULT_FIGHT_PLAYER_TITLE", "You:");
            // The player's own soldiers use the same after-and-change format as the faction line,
            // taken from MyTroopsAfter and MyTroopsBefore.
            troop.text = localizer.GetLocalizedText("POPUP_SECTOR_RESULT_FIGHT_FACTION_PLAYER_TROOPS",
                new string[] {
                fight.MyTroopsAfter.SoldiersCount.ToString(),
                (fight.MyTroopsAfter.SoldiersCount - fight.MyTroopsBefore.SoldiersCount).ToString()
                }, "{0}[fe1200]({1})[-]");
            // TroopLevelIndex is zero-based while the rating bar takes a one-based count, so index
            // 0 sets rate 1.
            level.rate = fight.MyTroopsBefore.TroopLevelIndex + 1;

            // The portrait is chosen from the troop type after the fight; any type without a case
            // falls back to the empty portrait.
            switch(fight.MyTroopsAfter.TroopType)
            {
                case TroopType.SOLDIER:      troopSprite.spriteName = "troop_portrait_soldier_0"   ; break;
                case TroopType.HUNTER:       troopSprite.spriteName = "troop_portrait_hunter_0"    ; break;
                case TroopType.LUMBERJACK:   troopSprite.spriteName = "troop_portrait_lumberjack_0"; break;
                case TroopType.BLACKSMITH:   troopSprite.spriteName = "troop_portrait_blacksmith_0"; break;
                case TroopType.ENGINEER:     troopSprite.spriteName = "troop_portrait_engineer_0"  ; break;
                default:                     troopSprite.spriteName = "troop_portrait_empty"       ; break;
            }

            yesLabel.text = localizer.GetLocalizedText("BUTTON_CONFIRM", "CONFIRM");
        }

        /// <summary>
        /// Sets the full and Min labels of one stat pair. The larger side keeps its full label and
        /// the smaller side keeps its Min label, and the other two labels are blanked; a tie keeps
        /// both Min labels. With left 120 and right 90, only CountLeft shows 120 and only
        /// CountRightMin shows 90. A missing parent or child returns early and leaves the earlier
        /// text in place.
        /// </summary>
        private void setDataForStatFrame(Transform i_parent, int i_left, int i_right)
        {
            if (null == i_parent) return;

            Transform fullLeft = i_parent.FindChild("CountLeft");
            Transform minLeft = i_parent.FindChild("CountLeftMin");
            Transform fullRight = i_parent.FindChild("CountRight");
            Transform minRight = i_parent.FindChild("CountRightMin");

            if(null == fullLeft ||
                null == minLeft ||
                null == fullRight ||
                null == minRight) return;

            UILabel uiFullLeft = fullLeft.GetComponent<UILabel>();
            UILabel uiMinLeft = minLeft.GetComponent<UILabel>();
            UILabel uiFullRight = fullRight.GetComponent<UILabel>();
            UILabel uiMinRight = minRight.GetComponent<UILabel>();

            uiFullLeft.text = i_left.ToString();
            uiMinLeft.text = i_left.ToString();
            uiFullRight.text = i_right.ToString();
            uiMinRight.text = i_right.ToString();

            if (i_left > i_right)
            {
                uiMinLeft.text = string.Empty;
                uiFullRight.text = string.Empty;
            }
            else if (i_left < i_right)
            {
                uiFullLeft.text = string.Empty;
                uiMinRight.text = string.Empty;
            }
            else
            {
                uiFullLeft.text = string.Empty;
                uiFullRight.text = string.Empty;
            }
        }

        /// <summary>
        /// Handles the fetched result. It detaches both listeners so later events no longer reach
        /// this popup, stores the result as the popup data, and clears isFromChat so that the
        /// second Load renders instead of requesting again.
        /// </summary>
        public void OnRefresh(Com.NordeVo.Core.Event.IEventData data)
        {
            // The local evt shadows the request field; a payload that is not a FactionEvent gives
            // null here, and the next access to it throws.
            FactionEvent evt = data as FactionEvent;

            _factionsProvider.RemoveEventListener("EVT_FACTION_DID_PROCESS_FIGHT_RESULT", OnRefresh);
            _factionsProvider.RemoveEventListener("EVT_FACTION_DID_FAIL_FIGHT_RESULT", OnErrorRefresh);

            SetData(evt.FactionFightResult);
            isFromChat = false;
            Load();
        }

        /// <summary>
        /// Failure path: detaches both listeners and closes the popup without rendering.
        /// </summary>
        public void OnErrorRefresh()
        {
            _factionsProvider.RemoveEventListener("EVT_FACTION_DID_PROCESS_FIGHT_RESULT", OnRefresh);
            _factionsProvider.RemoveEventListener("EVT_FACTION_DID_FAIL_FIGHT_RESULT", OnErrorRefresh);
            Hide();
        }

        /// <summary>
        /// Forwards the no button to OnNo with this popup; nothing happens if no handler is set.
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
        /// Clears the callbacks and detaches the listeners in case the popup is destroyed while a
        /// chat fetch is pending. It reads the backing field rather than the property, so no
        /// provider is looked up just to unsubscribe.
        /// </summary>
        public override void OnDestroy()
        {
            OnNo = null;
            OnYes = null;

            if (__factionsProvider != null)
            {
                __factionsProvider.RemoveEventListener("EVT_FACTION_DID_PROCESS_FIGHT_RESULT", OnRefresh);
                __factionsProvider.RemoveEventListener("EVT_FACTION_DID_FAIL_FIGHT_RESULT", OnErrorRefresh);
            }

            base.OnDestroy();
        }
    }
}
