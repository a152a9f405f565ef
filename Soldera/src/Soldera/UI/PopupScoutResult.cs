/*
 * Shows the result of scouting a territory. The popup data is an ITerritory, and its enemy type
 * picks one of three panels (zombie zone, nest or boss) to fill. Awake looks up every child
 * transform once, sets the fixed localized labels, hides the collect button and subscribes to
 * territory state changes. Each panel loader calls OnLoadRewards, which stores the rewards and
 * starts the rewards alignment animation; when that animation ends, the collect button appears.
 * Touching collect sends a particle event carrying the stored rewards and then calls OnCollect.
 * The popup also gives tutorial overrides for the main tutorial's scout-map step.
 */
using UnityEngine;
using SOLDERA.Map;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using SOLDERA.Utility;
using Shop;
using Soldera.Map.Particles;
using SOLDERA.Sound;
using Fight;
using System;
using SOLDERA.Primitive;
using Troops;
using Com.NordeVo.Core;
using SOLDERA.Tutorial;
using SOLDERA.Map.Utils;
using Com.NordeVo.Calls.Dto;
using TutorialId = SOLDERA.Tutorial.TutorialId;
using EnemyType = Troops.EnemyType;

namespace SOLDERA.UI
{
    public class PopupScoutResult : PopupBasic, TutorialPanelProvider
    {
        /// <summary>
        /// One event object is kept for the popup's lifetime and refilled on each collect touch
        /// instead of being built anew.
        /// </summary>
        private Soldera.Map.Particles.ParticleEvent _particleEvent = new Soldera.Map.Particles.ParticleEvent();

        /// <summary>
        /// Signature of OnCollect; the popup passes itself as the argument.
        /// </summary>
        public delegate void CollectCallback(Popup popup);


        /// <summary>
        /// The popup's own transform, used as the search root for the child lookups in Awake.
        /// </summary>
        private Transform rootChild;

        private Transform rewardsTransform;
        private UIAlignContent rewardsAlignContent;
        private Transform rewardsLabelTransform;

        private Transform collectButtonTransform;

        /// <summary>
        /// Each panel loader activates one of these three panels and deactivates the other two.
        /// </summary>
        private Transform zoneTransform;
        private Transform nestTransform;
        private Transform bossTransform;
        /// <summary>
        /// Awake points this at the zone panel's Message label, but onLoadNest and onLoadBoss
        /// re-point it at their own panel's Message child before writing the text.
        /// </summary>
        private Transform zoneMessageTransform;
        private Transform bossNameTransform;
        private Transform zoneZombiesTransform;
        private UIArmy zoneZombieArmy;
        private Transform nestAttackRangeTransform;
        private Transform nestTimerTransform;
        private Transform nestConstitutionTransform;
        private Transform nestZombiesTransform;
        private UIArmy nestZombiesArmy;
        private Transform bossAttackTransform;
        private Transform bossDefenseTransform;
        private Transform bossSpeedTransform;
        private Transform bossTimerTransform;
        private Transform bossFollowersTransform;
        private Transform bossZombiesTransform;
        private Transform bossSpriteTransform;
        private UIArmy bossZombiesArmy;

        /// <summary>
        /// Invoked at the end of OnTouchCollect; onStateChanged also hides the popup only while
        /// this is non-null.
        /// </summary>
        public CollectCallback OnCollect;

        private ILocalizer localizer;
        private ITroopLogicProvider troopLogicProvider;

        /// <summary>
        /// Filled by OnLoadRewards and kept so that OnTouchCollect can pass the same amounts to the
        /// particle event.
        /// </summary>
        private Transaction currencyRewards;
        private int influencePoints;

        private Plugin __plugin;
        /// <summary>
        /// The first read stores Plugin.Instance, and later reads return the stored reference.
        /// </summary>
        private Plugin _plugin
        {
            get
            {
                if (null != __plugin)
                {
                    return __plugin;
                }
                return __plugin = Plugin.Instance;
            }
        }

        private SOLDERA.Map.IMapLogicProvider __mapLogicProvider;
        /// <summary>
        /// Resolved from the plugin on first use and then cached; Awake's listener registration is
        /// the first read, and OnDestroy unregisters through the same instance.
        /// </summary>
        private SOLDERA.Map.IMapLogicProvider _mapLogicProvider
        {
            get
            {
                if (__mapLogicProvider != null)
                {
                    return __mapLogicProvider;
                }

                return __mapLogicProvider = _plugin.GetGameActor<SOLDERA.Map.IMapLogicProvider>();
            }
        }

        private IDateProvider __dateProvider;
        /// <summary>
        /// Resolved on first use; only the nest and boss loaders read it, to format their timer
        /// durations.
        /// </summary>
        private IDateProvider _dateProvider
        {
            get
            {
                if (__dateProvider != null)
                {
                    return __dateProvider;
                }
                return __dateProvider = _plugin.GetGameActor<IDateProvider>();
            }
        }

        /// <summary>
        /// Every field lookup happens here, and Load and its helpers use these fields, so Awake has
        /// to run before any data is loaded.
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            // The localizer and troop logic are fetched eagerly, unlike the lazily cached map and
            // date providers.
            localizer = Plugin.Instance.GetGameActor<ILocalizer>();
            troopLogicProvider = Plugin.Instance.GetGameActor<ITroopLogicProvider>();

            rootChild = gameObject.transform;

            zoneTransform = NGUIUtility.GetInstance().Find(rootChild, "Zone");
            nestTransform = NGUIUtility.GetInstance().Find(rootChild, "Nest");
            bossTransform = NGUIUtility.GetInstance().Find(rootChild, "Boss");

            rewardsTransform = NGUIUtility.GetInstance().Find(rootChild, "Rewards");
            rewardsAlignContent = rewardsTransform.GetComponent<UIAlignContent>();
            // Because this callback is wired here, the collect button can only be revealed once
            // the rewards animation reports its end.
            rewardsAlignContent.OnAnimationEnded = OnRewardsAnimationEnded;
            rewardsLabelTransform = NGUIUtility.GetInstance().Find(rootChild, "RewardsLabel");

            collectButtonTransform = NGUIUtility.GetInstance().Find(rootChild, "CollectButton");

            // init zone data
            zoneMessageTransform = NGUIUtility.GetInstance().Find(zoneTransform, "Message");
            zoneZombiesTransform = NGUIUtility.GetInstance().Find(zoneTransform, "Zombies");
            zoneZombieArmy = zoneZombiesTransform.GetComponent<UIArmy>();

            // init nest data
            nestAttackRangeTransform = NGUIUtility.GetInstance().Find(rootChild, "AttackRange");
            nestTimerTransform = NGUIUtility.GetInstance().Find(rootChild, "Timer");
            nestConstitutionTransform = NGUIUtility.GetInstance().Find(rootChild, "Constitution");
            // The nest's army view sits under the Constitution label, just as the boss followers'
            // army sits under Followers.
            nestZombiesTransform = NGUIUtility.GetInstance().Find(nestConstitutionTransform, "Zombies");
            nestZombiesArmy = nestZombiesTransform.GetComponent<UIArmy>();

            // init boss data
            bossAttackTransform = NGUIUtility.GetInstance().Find(bossTransform, "Attack");
            bossDefenseTransform = NGUIUtility.GetInstance().Find(bossTransform, "Defense");
            bossSpeedTransform = NGUIUtility.GetInstance().Find(bossTransform, "Speed");
            bossTimerTransform = NGUIUtility.GetInstance().Find(bossTransform, "Timer");
            bossFollowersTransform = NGUIUtility.GetInstance().Find(bossTransform, "Followers");
            bossZombiesTransform = NGUIUtility.GetInstance().Find(bossFollowersTransform, "Zombies");
            bossZombiesArmy = bossZombiesTransform.GetComponent<UIArmy>();
            bossNameTransform = NGUIUtility.GetInstance().Find(bossTransform, "BossName");
            bossSpriteTransform = NGUIUtility.GetInstance().Find(bossTransform, "Sprite");

            string title = localizer.GetLocalizedText("POPUP_SCOUT_RESULT_TITLE", "SCOUT COMPLETE");
            SetTitle(title);

            rewardsLabelTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_REWARDS", "Rewards");
            collectButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_COLLECT", "COLLECT");
            // Stays hidden until OnRewardsAnimationEnded; GetFocusTransform also depends on this
            // active flag.
            collectButtonTransform.gameObject.SetActive(false);

            // Paired with RemoveEventListener in OnDestroy, using the same method group.
            _mapLogicProvider.AddEventListener("EVT_MAP_TERRITORY_STATE_CHANGED", onStateChanged);

            // Touches on the background do not cancel this popup.
            SetCancelOnTouchBackground(false);
        }

        public override void Load()
        {
            // Without data the method returns before the tutorial check as well.
            if (GetData() == null)
            {
                return;
            }

            ITerritory territory = (ITerritory)GetData();
            IEnemy enemy = territory.Enemy;
            // A null enemy, or an enemy type other than the three below, leaves the panels as they
            // were, but the tutorial check still runs.
            if (enemy != null)
            {
                if (enemy.EnemyType == EnemyType.ZOMBIES)
                {
                    onLoadZone(territory);
                }
                else if (enemy.EnemyType == EnemyType.ZOMBIE_NEST)
                {
                    onLoadNest(territory);
                }
                else if (enemy.EnemyType == EnemyType.ZOMBIE_BOSS)
                {
                    onLoadBoss(territory);
                }
            }

            // Hands this popup to the tutorial panel as a provider; OnDestroy later calls
            // RemoveProvider with the same instance.
            TutorialPanel.Check(this);
        }

        private void onLoadZone(ITerritory territory)
        {
            zoneTransform.gameObject.SetActive(true);
            bossTransform.gameObject.SetActive(false);
            nestTransform.gameObject.SetActive(false);

            IEnemy enemy = territory.Enemy;
            //zone messages! yes man!
            string message = localizer.GetLocalizedText("POPUP_SCOUT_RESULT_ZOMBIES_DESCRIPTION", "YOU FOUND... A BUNCH OF ZOMBIES!");
            zoneMessageTransform.GetComponent<UILabel>().text = message;

            // Guarded because GetComponent returns null when the Zombies child has no UIArmy
            // component.
            if (zoneZombieArmy != null)
            {
                zoneZombieArmy.LoadArmy(enemy.Army);
            }

            // load rewards
            OnLoadRewards(territory);
        }

        private void onLoadNest(ITerritory territory)
        {
            zoneTransform.gameObject.SetActive(false);
            bossTransform.gameObject.SetActive(false);
            nestTransform.gameObject.SetActive(true);

            IEnemy enemy = territory.Enemy;
            //nests messages! yes man!
            zoneMessageTransform = NGUIUtility.GetInstance().Find(nestTransform, "Message");
            string message = localizer.GetLocalizedText("POPUP_SCOUT_RESULT_ZOMBIE_NEST_DESCRIPTION", "YOU FOUND... A ZOMBIE NEST!");
            zoneMessageTransform.GetComponent<UILabel>().text = message;
            nestAttackRangeTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_ATTACK_RANGE", "Attack Range");
            nestTimerTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_TIMER", "Timer");
            nestConstitutionTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_CONSTITUTION", "Constitution");

            // The enemy was already non-null to reach this loader through Load, so the guard only
            // matters for other callers.
            if (enemy != null)
            {
                nestZombiesArmy.LoadArmy(enemy.Army);
            }

            UILabel stat;

            // load rewards
            OnLoadRewards(territory);

            //attackrange
            stat = nestAttackRangeTransform.FindChild("Amount").GetComponent<UILabel>();
            stat.text = territory.Enemy.CurrentAttackRange.ToString();

            //timer
            stat = nestTimerTransform.FindChild("Amount").GetComponent<UILabel>();
            // TotalTimeSec is taken as whole seconds, for example 3725 becomes a span of 1 hour, 2
            // minutes and 5 seconds before localized formatting.
            stat.text = _dateProvider.GetTimeSpanToLocalizedString(new TimeSpan(0, 0, territory.Enemy.TotalTimeSec));
        }

        private void onLoadBoss(ITerritory territory)
        {
            zoneTransform.gameObject.SetActive(false);
            bossTransform.gameObject.SetActive(true);
            nestTransform.gameObject.SetActive(false);

            IEnemy enemy = territory.Enemy;
            // The boss's name, stats and sprite come from troop logic by the enemy's boss index,
            // not from the enemy itself; the timer still reads the enemy.
            IZombieBossData bossData = troopLogicProvider.GetBoss(enemy.ZombieBossIndex);

            //boss messages! yes man!
            zoneMessageTransform = NGUIUtility.GetInstance().Find(bossTransform, "Message");
            string message = localizer.GetLocalizedText("POPUP_SCOUT_RESULT_ZOMBIE_BOSS_DESCRIPTION", "YOU FOUND... A ZOMBIE BOSS!");
            zoneMessageTransform.GetComponent<UILabel>().text = message;
            Debug.Log(message);
            Debug.Log(zoneMessageTransform.GetComponent<UILabel>().text);

            string bossName = bossData.BossName;
            bossNameTransform.GetComponent<UILabel>().text = bossName;

            //attackrange
            bossAttackTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_ATTACK", "Attack");
            bossDefenseTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_DEFENSE", "Defense");
            bossSpeedTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_SPEED", "Speed");
            bossTimerTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_TIMER", "Timer");
            bossFollowersTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_FOLLOWERS", "Followers");

            // Unlike the nest loader, this loads the army only when both the enemy and its Army
            // are present.
            if (enemy != null && enemy.Army != null)
            {
                bossZombiesArmy.LoadArmy(enemy.Army);
            }

            UILabel stat;

            // load rewards
            OnLoadRewards(territory);

            // set enemy's data
            stat = bossAttackTransform.FindChild("Amount").GetComponent<UILabel>();
            stat.text = bossData.Abilities.Attack.ToString();
            stat = bossDefenseTransform.FindChild("Amount").GetComponent<UILabel>();
            stat.text = bossData.Abilities.Defense.ToString();
            stat = bossSpeedTransform.FindChild("Amount").GetComponent<UILabel>();
            stat.text = bossData.Abilities.Speed.ToString();

            //timer
            stat = bossTimerTransform.FindChild("Amount").GetComponent<UILabel>();
            stat.text = _dateProvider.GetTimeSpanToLocalizedString(new System.TimeSpan(0, 0, territory.Enemy.TotalTimeSec));

            // set boss picture
            Debug.Log(bossData.BossSpriteFullBodyAlive);

            // The texture is delivered to _onBossTextureLoaded rather than returned here.
            BossSceneManager.GetBossTexture(bossData.BossSpriteFullBodyAlive, _onBossTextureLoaded);
        }

        private void _onBossTextureLoaded(Texture2D texture)
        {
            // A null texture leaves the boss sprite as it was.
            if (null == texture)
            {
                return;
            }
            // Takes a 512 by 1024 region from the texture's origin corner, with the pivot at the
            // sprite's bottom-left (Vector2.zero).
            Rect rect = new Rect(0.0f, 0.0f, 512f, 1024f);

            bossSpriteTransform.GetComponent<UI2DSprite>().sprite2D = Sprite.Create(texture, rect, Vector2.zero);
        }

        //loads the "rewards"
        private void OnLoadRewards(ITerritory territory)
        {
            // Both values are stored before the null check, so OnTouchCollect uses this
            // territory's values even when the rewards block ends up hidden.
            currencyRewards = territory.Rewards;
            influencePoints = territory.RewardsInfluencePoints;

            // Without a Transaction the whole rewards block, influence points included, is hidden
            // and no animation starts.
            if (currencyRewards == null)
            {
                rewardsTransform.gameObject.SetActive(false);
                return;
            }

            // Child names match the currencies read below: TC troop, CC1 to CC3 construction, SC
            // strong and IP influence points.
            Transform troopCurrencyTransform = NGUIUtility.GetInstance().Find(rewardsTransform, "TC");
            Transform constructionCurrency1Transform = NGUIUtility.GetInstance().Find(rewardsTransform, "CC1");
            Transform constructionCurrency2Transform = NGUIUtility.GetInstance().Find(rewardsTransform, "CC2");
            Transform constructionCurrency3Transform = NGUIUtility.GetInstance().Find(rewardsTransform, "CC3");
            Transform strongCurrencyTransform = NGUIUtility.GetInstance().Find(rewardsTransform, "SC");
            Transform influencePointsTransform = NGUIUtility.GetInstance().Find(rewardsTransform, "IP");


            // Each currency row follows the same rule: it is shown with its amount when the item
            // exists and is non-zero, and is deactivated otherwise. For example, a troop item of
            // 250 writes "250", while a missing item or a value of 0 hides the TC row.
            TransactionItem item = currencyRewards.GetItem(Shop.CurrencyType.TROOP_CURRENCY);
            if (item != null && item.Value != 0)
            {
                troopCurrencyTransform.GetComponentInChildren<UILabel>().text = item.Value.ToString();
            }
            else
            {
                troopCurrencyTransform.gameObject.SetActive(false);
            }

            item = currencyRewards.GetItem(Shop.CurrencyType.CONSTRUCTION_CURRENCY_1);
            if (item != null && item.Value != 0)
            {
                constructionCurrency1Transform.GetComponentInChildren<UILabel>().text = item.Value.ToString();
            }
            else
            {
                constructionCurrency1Transform.gameObject.SetActive(false);
            }
            item = currencyRewards.GetItem(Shop.CurrencyType.CONSTRUCTION_CURRENCY_2);
            if (item != null && item.Value != 0)
            {
                constructionCurrency2Transform.GetComponentInChildren<UILabel>().text = item.Value.ToString();
            }
            else
            {
                constructionCurrency2Transform.gameObject.SetActive(false);
            }
            item = currencyRewards.GetItem(Shop.CurrencyType.CONSTRUCTION_CURRENCY_3);
            if (item != null && item.Value != 0)
            {
                constructionCurrency3Transform.GetComponentInChildren<UILabel>().text = item.Value.ToString();
            }
            else
            {
                constructionCurrency3Transform.gameObject.SetActive(false);
            }
            item = currencyRewards.GetItem(Shop.CurrencyType.STRONG_CURRENCY);
            if (item != null && item.Value != 0)
            {
                strongCurrencyTransform.GetComponentInChildren<UILabel>().text = item.Value.ToString();
            }
            else
            {
                strongCurrencyTransform.gameObject.SetActive(false);
            }
            // Influence points are read from the territory, not from the Transaction, and follow
            // the same non-zero rule.
            if (territory.RewardsInfluencePoints != 0)
            {
                influencePointsTransform.GetComponentInChildren<UILabel>().text = territory.RewardsInfluencePoints.ToString();
            }
            else
            {
                influencePointsTransform.gameObject.SetActive(false);
            }
            // When this animation ends, the OnAnimationEnded callback set in Awake runs
            // OnRewardsAnimationEnded.
            rewardsAlignContent.Animate();
        }

        public void OnRewardsAnimationEnded(UIAlignContent alignContent)
        {
            // This is the only place in this class that makes the collect button active.
            collectButtonTransform.gameObject.SetActive(true);
            // Moves the button forward in NGUI depth order so the reward widgets do not cover it.
            NGUITools.BringForward(collectButtonTransform.gameObject);

            // Runs the tutorial check again now that the button is active, because
            // GetFocusTransform returns the button only while it is active.
            TutorialPanel.Check();
        }

        public void OnTouchCollect(Transform button)
        {
            // Order matters: sound first, then particles built from the stored rewards, and the
            // collect callback last.
            SoundFxManager.Instance.PlaySound(SoundIds.TAP_BUTTON_COLLECT);

            _particleEvent.SetMultiple(currencyRewards, influencePoints, ParticleEvent.SystemType.Explosion);
            // The collect button's widget is the point the particle systems start from.
            _particleEvent.SourceEntity = collectButtonTransform.GetComponent<UIWidget>();

            _plugin.DispatchEventToController("EVT_CTRL_PARTICLE_MULTIPLE_SYSTEMS", _particleEvent);

            OnCollect(this);
        }

        /// <summary>
        /// Undoes what Awake and Load attached before the base teardown: the map listener, the
        /// tutorial provider, the animation callback and the collect delegate.
        /// </summary>
        public override void OnDestroy()
        {
            _mapLogicProvider.RemoveEventListener("EVT_MAP_TERRITORY_STATE_CHANGED", onStateChanged);
            TutorialPanel.RemoveProvider(this);

            rewardsAlignContent.OnAnimationEnded = null;
            OnCollect = null;
            base.OnDestroy();
        }

        private void onStateChanged(IEventData data)
        {
            // Re-reads the popup data at event time, so the check uses whatever territory is
            // loaded now.
            ITerritory territory = (ITerritory)GetData();
            if (territory == null)
            {
                return;
            }
            // Events that are not MapEvent instances are ignored.
            MapEvent e = data as MapEvent;
            if (e == null)
            {
                return;
            }
            // Events for other territories are ignored, and a popup without a collect callback is
            // never hidden here.
            if (territory.TerritoryId == e.TerritoryID && OnCollect != null)
            {
                // Only a change to HOSTILE_ZONE closes the popup; other new states leave it open.
                if (e.Territory.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE)
                {
                    Hide();
                }
            }
        }

        #region TutorialPanelProvider implementation

        /// <summary>
        /// Hides the hints only during the main linear tutorial's scout-map step; every other case
        /// returns null.
        /// </summary>
        public bool? GetHintsVisibility(Tutorial.TutorialId id, ITutorialLinearStep step)
        {
            if (id == Tutorial.TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.SCOUT_MAP)
            {
                return false;
            }
            return null;
        }

        public Vector3? GetHintsPoisition(TutorialId id, ITutorialLinearStep step)
        {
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

        public int? GetHintsMaxWidth(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public UIContextualHints.Alignment? GetHintsAlignment(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        /// <summary>
        /// Focuses the collect button only once it is active and only during the main tutorial's
        /// scout-map step.
        /// </summary>
        public Transform GetFocusTransform(TutorialId id, ITutorialLinearStep step)
        {
            if (collectButtonTransform.gameObject.activeSelf && id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.SCOUT_MAP)
            {
                return collectButtonTransform;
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

        public Size? GetFocusSize(TutorialId id, ITutorialLinearStep step)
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
        /// Rotates the tutorial arrow by 180 degrees for the scout-map step; other steps get null.
        /// </summary>
        public float? GetArrowRotation(TutorialId id, ITutorialLinearStep step)
        {
            if (id == Tutorial.TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.SCOUT_MAP)
            {
                return 180f;
            }
            return null;
        }

        public string GetArrowText(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public bool? GetProgressionVisibility(TutorialId id, ITutorialLinearStep step)
        {
            // Hides tutorial progression during the scout-map step, matching GetHintsVisibility's
            // condition.
            if (id == Tutorial.TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.SCOUT_MAP)
            {
                return false;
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
        /// The tutorial lifecycle callbacks below are implemented with empty bodies.
        /// </summary>
        public void OnLoadTutorial(TutorialId id, ITutorialLinearStep step)
        {
        }

        public void OnChangeTutorialStep(TutorialId id, ITutorialLinearStep currentStep, ITutorialLinearStep previousStep)
        {
        }

        public void OnCompleteTutorial(TutorialId id)
        {
        }

        #endregion
    }
}
