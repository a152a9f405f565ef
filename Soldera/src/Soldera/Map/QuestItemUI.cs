/*
 * Displays one quest as a row in a scrolling list: its icon, its title, a progress bar with a
 * "current/target" label, its currency rewards and a collect button, all inside a panel that
 * expands and collapses. SetData stores the quest and loads it. Loading may happen while the row
 * is inactive, so a flag makes Update load it again once the object is active in the hierarchy.
 * Loading subscribes to the quest's progression and completion events, which repaint the progress
 * and expand the panel; Reset and OnDestroy unsubscribe them. Collecting plays a particle burst
 * built from the rewards that OnLoadRewards last read.
 */
using UnityEngine;
using UnityEvent = Com.NordeVo.Core.Event;
using Quests;
using Com.NordeVo.Asset;
using SOLDERA.UI;
using SOLDERA.Utility;
using Soldera.Map.Particles;

namespace SOLDERA.Map {
    public class QuestItemUI : UIScrollViewContainerChild {
        public const int HEIGHT_EXPANDED = 180;
        public const int HEIGHT_COLLAPSED = 96;

        private Transform root;

        private UIFlexiblePanel flexiblePanel;

        private Transform iconTransform;
        private Transform titleTransform;

        private Transform progressTransform;
        private UIProgressBar progressProgressBar;
        private UILabel progressLabel;

        private Transform rewardsTransform;
        private UIAlignContent rewardsAlignContent;

        private Transform toggleTransform;
        private UIButton toggleButton;

        private Transform rewardsLabelTransform;
        private Transform separatorLeftTransform;
        private Transform separatorRightTransform;

        private Transform collectButtonTransform;
        private UIButton collectButton;

        private Com.NordeVo.Localization.ILocalizer localizer;
        
        /// <summary>
        /// Set by SetData; cleared by Update after one reload, or by Reset.
        /// </summary>
        private bool shouldRefresh;

        /// <summary>
        /// Holds the rewards from the latest OnLoadRewards; OnTouchCollect feeds them to the
        /// particle burst.
        /// </summary>
        private Shop.Transaction currencyRewards;

        /// <summary>
        /// One instance is reused: OnTouchCollect fills it and OnCollectConfirmed sends it.
        /// </summary>
        private ParticleEvent _particleEvent = new ParticleEvent();

        /// <summary>
        /// Resolves every child by name once. A missing child or component makes this throw, and
        /// later methods rely on these fields being set.
        /// </summary>
        public void Awake() {
            root = this.gameObject.transform;
            root.localScale = Vector3.one;

            flexiblePanel = root.GetComponent<UIFlexiblePanel>();
            // The reward label and separators are shown only while the panel is expanded.
            flexiblePanel.OnWillExpand = this.OnWillExpand;
            flexiblePanel.OnDidCollapse = this.OnDidCollapse;

            localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>();

            iconTransform = NGUIUtility.GetInstance().Find(root, "Icon");
            titleTransform = NGUIUtility.GetInstance().Find(root, "Title");

            progressTransform = NGUIUtility.GetInstance().Find(root, "ProgressBar");
            progressLabel = progressTransform.GetComponentInChildren<UILabel>();
            progressProgressBar = progressTransform.GetComponent<UIProgressBar>();

            rewardsTransform = NGUIUtility.GetInstance().Find(root, "Rewards");
            rewardsAlignContent = rewardsTransform.GetComponent<UIAlignContent>();

            toggleTransform = NGUIUtility.GetInstance().Find(root, "Toggle");
            toggleButton = toggleTransform.GetComponent<UIButton>();

            rewardsLabelTransform = NGUIUtility.GetInstance().Find(root, "RewardsLabel");
            rewardsLabelTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_REWARDS", "Rewards").ToUpper();

            separatorLeftTransform = NGUIUtility.GetInstance().Find(root, "SeparatorLeft");
            separatorRightTransform = NGUIUtility.GetInstance().Find(root, "SeparatorRight");

            collectButtonTransform = NGUIUtility.GetInstance().Find(root, "CollectButton");
            collectButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_COLLECT", "COLLECT");
            collectButton = collectButtonTransform.GetComponent<UIButton>();
        }

        public override void SetData(object data) {
            base.SetData(data);

            // OnLoad runs now, and Update repeats it once the row is active, which covers data set
            // while the row is hidden.
            shouldRefresh = true;
            OnLoad();
        }

        /// <summary>
        /// Does nothing without a quest. Paints the row, then subscribes to the quest;
        /// AddEventListener is called again on every load.
        /// </summary>
        private void OnLoad() {
            IQuest quest = (IQuest)GetData();
            if(quest == null) {
                return;
            }
            AssetDefinition icon = quest.Asset;

            UISprite questIconSprite = iconTransform.GetComponent<UISprite>();
            questIconSprite.atlas = NGUIUtility.GetInstance().GetAtlas(icon.Atlas);
            // Falls back to the generic quest sprite when the asset has no id; the atlas still
            // comes from the asset.
            questIconSprite.spriteName = icon.Id != null ? icon.Id : "icon_quests";

            titleTransform.GetComponent<UILabel>().text = quest.LocalizedTitle;

            // Paints the progress and button sprites now instead of waiting for the first
            // progression event.
            OnQuestProgressionChanged(null);
            quest.AddEventListener("EVT_QUEST_PROGRESSION_CHANGED", this.OnQuestProgressionChanged);
            quest.AddEventListener("EVT_QUEST_COMPLETED", this.OnQuestCompleted);

            // A collectable quest opens expanded so its rewards and collect button show; other
            // quests start collapsed.
            if(!quest.IsCollectable) {
                flexiblePanel.Collapse(false);
            } else {
                flexiblePanel.Expand(false);
            }

            OnLoadRewards();

            NGUITools.BringForward(iconTransform.gameObject);
        }

        public void Update() {
            // Both active checks must hold. The flag is cleared only after a reload, so a row that
            // stays hidden keeps waiting.
            if (shouldRefresh && this.gameObject.activeSelf && this.gameObject.activeInHierarchy)
            {
                OnLoad();
                shouldRefresh = false;
            }
        }

        private void OnWillExpand(UIFlexiblePanel panel) {
            rewardsLabelTransform.gameObject.SetActive(true);
            separatorLeftTransform.gameObject.SetActive(true);
            separatorRightTransform.gameObject.SetActive(true);
        }

        private void OnDidCollapse(UIFlexiblePanel panel) {
            rewardsLabelTransform.gameObject.SetActive(false);
            separatorLeftTransform.gameObject.SetActive(false);
            separatorRightTransform.gameObject.SetActive(false);
        }

        /// <summary>
        /// Ignored unless a quest is loaded and collectable. The particle event is prepared before
        /// Collect so it is ready when the confirmation arrives.
        /// </summary>
        public void OnTouchCollect(Transform transform) {

            UIContextualHintHeader.Hide();
            if(GetData() == null || !((IQuest)GetData()).IsCollectable) {
                return;
            }

            // Uses the rewards read by the last OnLoadRewards.
            _particleEvent.SetMultiple(currencyRewards, 0, ParticleEvent.SystemType.Explosion);
            _particleEvent.PositionOffset = Vector3.down * 5f;
            _particleEvent.DestinationOffset = Vector3.up * 5f;
            _particleEvent.SourceEntity = collectButtonTransform.GetComponent<UIWidget>();

            IQuest quest = (IQuest)GetData();
            // Subscribed on each touch; OnCollectConfirmed removes it through the dispatcher it
            // receives.
            quest.AddEventListener("EVT_DID_COLLECT_QUEST", this.OnCollectConfirmed);
            quest.Collect();
        }

        private void OnCollectConfirmed(UnityEvent.IEventDispatcher evt)
        {
            Com.NordeVo.Core.Plugin.Instance.DispatchEventToController("EVT_CTRL_PARTICLE_MULTIPLE_SYSTEMS", _particleEvent);

            // With a null dispatcher the listener stays attached; the particles are sent either
            // way.
            if (evt != null)
            {
                evt.RemoveEventListener("EVT_DID_COLLECT_QUEST", this.OnCollectConfirmed);
            }
        }

        /// <summary>
        /// Called for progression events and also directly from OnLoad and OnQuestCompleted; the
        /// target argument is not read.
        /// </summary>
        public void OnQuestProgressionChanged(UnityEvent.IEventDispatcher target) {

            if(GetData() == null) {
                return;
            }

            IQuest quest = (IQuest)GetData();

            // A collectable quest locks the panel open and switches the collect button and the
            // toggle to their finished sprites.
            if(quest.IsCollectable) {
                flexiblePanel.canCollapse = false;
                collectButton.normalSprite = "button_green";
                toggleButton.normalSprite = "icon_bullet_finished";
            } else {
                flexiblePanel.canCollapse = true;
                collectButton.normalSprite = "button_default";
                toggleButton.normalSprite = "button_panel_flexible";
            }

            int currentValue = quest.CurrentProgressionValue;
            int valueToReach = quest.ValueToReach;
            float progressionRatio = quest.CurrentProgressionRatio;

            // Player upgrades are shown one higher on both sides. For example, current 2 of 5
            // becomes 3/6 with ratio 0.5, which replaces the quest's own ratio.
            if(quest.QuestType == QuestType.UPGRADE_PLAYER) {

                currentValue = currentValue+1;
                valueToReach = valueToReach+1;
                progressionRatio = valueToReach != 0 ? ((float)currentValue / valueToReach) : 0;

            } else if(quest.QuestType == QuestType.UPGRADE_VEHICLE_TYPE) {

                // Vehicle type upgrades are shown as done or not done: equal values give 1/1 and
                // ratio 1, anything else gives 0/1 and ratio 0.
                if(currentValue == valueToReach) {
                    currentValue = 1;
                    valueToReach = 1;
                } else {
                    currentValue = 0;
                    valueToReach = 1;
                }

                progressionRatio = valueToReach != 0 ? ((float)currentValue / valueToReach) : 0;
            }

            progressLabel.text = currentValue.ToString() + "/" + valueToReach.ToString();
            progressProgressBar.value = progressionRatio;
        }

        public void OnQuestCompleted(UnityEvent.IEventDispatcher target) {

            if(GetData() == null) {
                return;
            }

            OnQuestProgressionChanged(target);
            // OnLoad expands with false; here the panel's default Expand is used.
            if(flexiblePanel.IsCollapsed()) {
                flexiblePanel.Expand();
            }
        }

        /// <summary>
        /// Only called from OnLoad after its null check, so the quest here is not null. Hides the
        /// whole rewards block when the quest has no rewards.
        /// </summary>
        private void OnLoadRewards() {

            IQuest quest = (IQuest)GetData();

            if(quest.QuestRewards == null) {
                rewardsTransform.gameObject.SetActive(false);
                return;
            }

            rewardsTransform.gameObject.SetActive(true);

            // Six slots are looked up by child name; five map to a currency and the last is always
            // hidden.
            Transform item1 = NGUIUtility.GetInstance().Find(rewardsTransform, "TC");
            Transform item2 = NGUIUtility.GetInstance().Find(rewardsTransform, "CC1");
            Transform item3 = NGUIUtility.GetInstance().Find(rewardsTransform, "CC2");
            Transform item4 = NGUIUtility.GetInstance().Find(rewardsTransform, "CC3");
            Transform item5 = NGUIUtility.GetInstance().Find(rewardsTransform, "SC");
            Transform item6 = NGUIUtility.GetInstance().Find(rewardsTransform, "IP");

            currencyRewards = quest.QuestRewards;

            Shop.TransactionItem troopCurrency = currencyRewards.GetItem(Shop.CurrencyType.TROOP_CURRENCY);
            // The int cast truncates, so an amount whose whole part is 0, such as 0.5, hides its
            // slot, while the label shows the untruncated value.
            if(troopCurrency != null && (int)troopCurrency.Value != 0) {
                item1.gameObject.SetActive(true);
                UILabel reward1Label = item1.GetComponentInChildren<UILabel>();
                if(reward1Label != null) {
                    reward1Label.text = troopCurrency.Value.ToString();
                }
            } else {
                item1.gameObject.SetActive(false);
            }

            Shop.TransactionItem constructionCurrency1 = currencyRewards.GetItem(Shop.CurrencyType.CONSTRUCTION_CURRENCY_1);
            if(constructionCurrency1 != null && (int)constructionCurrency1.Value != 0) {
                item2.gameObject.SetActive(true);
                UILabel reward2Label = item2.GetComponentInChildren<UILabel>();
                if(reward2Label != null) {
                    reward2Label.text = constructionCurrency1.Value.ToString();
                }
            } else {
                item2.gameObject.SetActive(false);
            }
            
            Shop.TransactionItem constructionCurrency2 = currencyRewards.GetItem(Shop.CurrencyType.CONSTRUCTION_CURRENCY_2);
            if(constructionCurrency2 != null && (int)constructionCurrency2.Value != 0) {
                item3.gameObject.SetActive(true);
                UILabel reward3Label = item3.GetComponentInChildren<UILabel>();
                if(reward3Label != null) {
                    reward3Label.text = constructionCurrency2.Value.ToString();
                }
            } else {
                item3.gameObject.SetActive(false);
            }

            Shop.TransactionItem constructionCurrency3 = currencyRewards.GetItem(Shop.CurrencyType.CONSTRUCTION_CURRENCY_3);
            if(constructionCurrency3 != null && (int)constructionCurrency3.Value != 0) {
                item4.gameObject.SetActive(true);
                UILabel reward4Label = item4.GetComponentInChildren<UILabel>();
                if(reward4Label != null) {
                    reward4Label.text = constructionCurrency3.Value.ToString();
                }
            } else {
                item4.gameObject.SetActive(false);
            }

            Shop.TransactionItem hardCurrency = currencyRewards.GetItem(Shop.CurrencyType.STRONG_CURRENCY);
            if(hardCurrency != null && (int)hardCurrency.Value != 0) {
                item5.gameObject.SetActive(true);
                UILabel reward5Label = item5.GetComponentInChildren<UILabel>();
                if(reward5Label != null) {
                    reward5Label.text = hardCurrency.Value.ToString();
                }
            } else {
                item5.gameObject.SetActive(false);
            }

            item6.gameObject.SetActive(false);

            NGUITools.BringForward(rewardsTransform.gameObject);
            // Realigns the content after the slots have been shown or hidden.
            rewardsAlignContent.Align();
        }

        /// <summary>
        /// Unsubscribes from the quest, restores the default collect sprite and cancels any pending
        /// reload before the row is reused.
        /// </summary>
        public override void Reset() {
            base.Reset();
            RemoveListeners();

            if(collectButton != null) {
                collectButton.normalSprite = "button_default";
            }
            
            shouldRefresh = false;
        }

        /// <summary>
        /// Removes only the progression and completion listeners added in OnLoad; does nothing
        /// without a quest.
        /// </summary>
        public void RemoveListeners() {
            if(GetData() != null) {
                IQuest quest = (IQuest)GetData();
                quest.RemoveEventListener("EVT_QUEST_PROGRESSION_CHANGED", this.OnQuestProgressionChanged);
                quest.RemoveEventListener("EVT_QUEST_COMPLETED", this.OnQuestCompleted);
            }
        }

        /// <summary>
        /// Unsubscribes from the quest so its events no longer reach this row after it is
        /// destroyed.
        /// </summary>
        public void OnDestroy() {
            Reset();
            RemoveListeners();
        }
    }
}
