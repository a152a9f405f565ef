/*
 * Shows the result popup after a fight, whose data is either a map territory or an instant task,
 * and lays out victory or defeat content, army statistics, a damage bar and currency rewards.
 * Awake resolves the child widgets once, and Load reads the fight, rewards and influence points
 * from the data and fills the popup. The reward animation starts when the scene's fight animation
 * signals its end, or at once against a zombie boss territory, and its end reveals the collect
 * button. The button handlers, Hide and OnDestroy detach the listeners that Load added, and the
 * popup also serves as a tutorial panel provider that points at the collect button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using CodeStage.AntiCheat.ObscuredTypes;

using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;

using Com.NordeVo.Localization;

using SOLDERA.Utility;

using SOLDERA.Map;
using SOLDERA.Tutorial;

using Shop;
using Troops;
using Fight;
using Soldera.Map.Particles;

namespace SOLDERA.UI
{
    /**
     * PopupFightResult
     */
    public class PopupFightResult : PopupBasic, TutorialPanelProvider
    {
        #region callback
        /// <summary>
        /// Handler signatures for the four result buttons; each receives this popup so the caller
        /// can close or reuse it.
        /// </summary>
        public delegate void CollectCallback(Popup popup);
        public delegate void RetryCallback(Popup popup);
        public delegate void LaterCallback(Popup popup);
        public delegate void OkCallback(Popup popup);
        #endregion

        #region member
        // position & frame
        private Transform root;
        /// <summary>
        /// Victory and defeat frames; Awake hides both and Load activates exactly one, chosen by
        /// the fight's outcome.
        /// </summary>
        private Transform winTransform;
        private Transform looseTransform;

        // victory
        private Transform rewardsTransform;
        /// <summary>
        /// Lays out the reward entries and runs their reveal animation; its end callback is what
        /// makes the collect button appear.
        /// </summary>
        private UIAlignContent rewardsAlignContent;
        /// <summary>
        /// Heading above the rewards; Load shows it on victory and hides it on defeat.
        /// </summary>
        private Transform rewardsLabel;

        // button
        private Transform collectButton;
        /// <summary>
        /// Load hides the retry and later buttons after a defeat on an instant task, and hides the
        /// OK button after a defeat on a territory.
        /// </summary>
        private Transform retryButton;
        private Transform laterButton;
        private Transform okButton;

        // statistics
        private ObscuredInt influencePointsReward = 0;
        /// <summary>
        /// Headings over the four army lists; only the destroyed-zombies heading is ever hidden,
        /// when a defeat left no ordinary zombie losses.
        /// </summary>
        private Transform attackingTroopsLabel;
        private Transform occupyingZombiesLabel;
        private Transform destroyedTroopsLabel;
        private Transform destroyedZombiesLabel;
        private Transform damagesLabel;
        /// <summary>
        /// Parent of both damage sliders; setProgressBars hides it whenever the fight, the enemy or
        /// either slider is missing.
        /// </summary>
        private Transform damagesProgressTransform;
        /// <summary>
        /// The alpha slider shows the opponent's life at the start of the fight and the normal
        /// slider its life at the end, both as fractions of the enemy's initial life points.
        /// </summary>
        private UISlider damagesSliderNormal;
        private UISlider damagesSliderAlpha;

        // title
        private Transform titleLabel;

        // callback
        public LaterCallback OnCollect;
        /// <summary>
        /// Assigned by whoever opens the popup; OnDestroy resets all four to null.
        /// </summary>
        public LaterCallback OnRetry;
        public LaterCallback OnLater;
        public OkCallback OnOk;

        // action provider
        public ILocalizer localizer;
        /// <summary>
        /// Used by OnLoadStatistics to look up a boss's data from the enemy's boss index.
        /// </summary>
        private ITroopLogicProvider troopLogicProvider;

        // data
        private IFight fight;
        /// <summary>
        /// Currency rewards from the territory or the task; it may be null, in which case
        /// OnLoadRewards hides every currency entry.
        /// </summary>
        private Transaction currencyRewards;

        //Particles
        ParticleEvent _particleEvent = new ParticleEvent();

        /// <summary>
        /// Found in the scene by Awake; Load and the button handlers add and remove listeners on
        /// it, so it has to exist before a result is loaded.
        /// </summary>
        private FightAnimation04 fightAnimation;
        /// <summary>
        /// True from Load until the fight animation ends; while it is set, Update ignores the
        /// Escape key.
        /// </summary>
        private bool isFightAimationRunning;

        // glow
        public AnimatedGlowComponent glow;

        #region plugin
        /// <summary>
        /// Backing fields for lazily resolved services; each getter caches the first non-null
        /// lookup, so a null lookup is retried on the next access.
        /// </summary>
        private Plugin __plugin = null;

        /// <summary>
        /// Resolved from the plugin singleton on first use rather than in Awake.
        /// </summary>
        private Plugin _plugin
        {
            get
            {
                if (null != __plugin)
                    return __plugin;

                return __plugin = Plugin.Instance;
            }
        }

        private IMapLogicProvider __mapLogicProvider;

        /// <summary>
        /// Source of the territory state event that onStateChanged listens to, and of the collect
        /// call made when Escape is pressed.
        /// </summary>
        private IMapLogicProvider _mapLogicProvider
        {
            get
            {
                if (null != __mapLogicProvider)
                    return __mapLogicProvider;

                return __mapLogicProvider = _plugin.GetGameActor<IMapLogicProvider>();
            }
        }

        private global::HQ.IHQInventoryProvider __hqInventoryProvider;

        /// <summary>
        /// Cached like the others, although nothing in this class reads it.
        /// </summary>
        private global::HQ.IHQInventoryProvider _hqInventoryProvider
        {
            get
            {
                if (null != __hqInventoryProvider)
                    return __hqInventoryProvider;

                return __hqInventoryProvider = _plugin.GetGameActor<global::HQ.IHQInventoryProvider>();
            }
        }

        private ITutorialProvider __tutoProvider;

        /// <summary>
        /// Read by Update, Hide and _onHideDelayed to check whether the linear tutorial is still
        /// running.
        /// </summary>
        private ITutorialProvider _tutoProvider
        {
            get
            {
                if (null != __tutoProvider)
                    return __tutoProvider;

                return __tutoProvider = _plugin.GetGameActor<ITutorialProvider>();
            }
        }

        /// <summary>
        /// Not cached: each access reads the plugin's current front dispatcher.
        /// </summary>
        private IEventDispatcher _frontDispatcher
        {
            get { return _plugin.FrontDispatcher; }
        }

        #endregion
        #endregion

        #region publics
        /// <summary>
        /// Resolves the services and every child widget once, writes the localized static texts,
        /// and leaves the popup in a neutral state until Load runs; each Find result is used at
        /// once, so a missing child in the prefab stops Awake with an exception.
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            localizer = Plugin.Instance.GetGameActor<ILocalizer>();
            troopLogicProvider = Com.NordeVo.Core.Plugin.Instance.GetGameActor<ITroopLogicProvider>();

            // get object references
            root = gameObject.transform;
            // Each lookup searches the popup's hierarchy by child name, so these names have to
            // match the prefab.
            titleLabel = NGUIUtility.GetInstance().Find(root, "TitleLabel");
            damagesLabel = NGUIUtility.GetInstance().Find(root, "DamagesLabel");
            damagesLabel.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_DAMAGES", "Damages");
            damagesProgressTransform = NGUIUtility.GetInstance().Find(root, "DamagesProgress");
            damagesSliderNormal = NGUIUtility.GetInstance().Find(damagesProgressTransform, "ProgressNormal").GetComponentInChildren<UISlider>();
            damagesSliderAlpha = NGUIUtility.GetInstance().Find(damagesProgressTransform, "ProgressAlpha").GetComponentInChildren<UISlider>();
            rewardsLabel = NGUIUtility.GetInstance().Find(root, "RewardsLabel");
            rewardsLabel.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_REWARDS", "Rewards");
            collectButton = NGUIUtility.GetInstance().Find(root, "CollectButton");
            collectButton.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_COLLECT", "COLLECT");
            // Kept hidden until OnRewardsAnimationEnded fires, so a player cannot collect before
            // the rewards have been revealed.
            collectButton.gameObject.SetActive(false);
            retryButton = NGUIUtility.GetInstance().Find(root, "RetryButton");
            retryButton.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_RETRY", "RETRY");
            laterButton = NGUIUtility.GetInstance().Find(root, "LaterButton");
            laterButton.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_LATER", "LATER");
            okButton = NGUIUtility.GetInstance().Find(root, "OkButton");
            okButton.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_OK", "OK");
            attackingTroopsLabel = NGUIUtility.GetInstance().Find(root, "AttackingTroopsLabel");
            attackingTroopsLabel.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_ATTACKING_TROOPS", "ATTACKING TROOPS");
            occupyingZombiesLabel = NGUIUtility.GetInstance().Find(root, "OccupyingZombiesLabel");
            occupyingZombiesLabel.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_OCCUPYING_ZOMBIES", "OCCUPYING ZOMBIES");
            destroyedTroopsLabel = NGUIUtility.GetInstance().Find(root, "DestroyedTroopsLabel");
            destroyedTroopsLabel.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_DESTROYED_TROOPS", "DESTROYED TROOPS");
            destroyedZombiesLabel = NGUIUtility.GetInstance().Find(root, "DestroyedZombiesLabel");
            destroyedZombiesLabel.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_DESTROYED_ZOMBIES", "DESTROYED ZOMBIES");
            winTransform = NGUIUtility.GetInstance().Find(root, "Win");
            rewardsTransform = NGUIUtility.GetInstance().Find(winTransform, "Rewards");
            rewardsAlignContent = rewardsTransform.GetComponent<UIAlignContent>();
            // Links the end of the reward animation to the collect button; OnDestroy clears this
            // link again.
            rewardsAlignContent.OnAnimationEnded = OnRewardsAnimationEnded;
            looseTransform = NGUIUtility.GetInstance().Find(root, "Loose");

            // hide content frames
            winTransform.gameObject.SetActive(false);
            // Both result frames start hidden; Load activates only the one that matches the
            // outcome.
            looseTransform.gameObject.SetActive(false);

            // disable "touch" feature
            SetCancelOnTouchBackground(false);

            // Takes the first FightAnimation04 found in the scene at the time Awake runs.
            fightAnimation = FindObjectOfType<FightAnimation04>();
        }

        /// <summary>
        /// Handles the Android back key only while this popup is on top, and does nothing until the
        /// fight animation has ended.
        /// </summary>
        public override void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && IsOnTop())
            {
                if (isFightAimationRunning)
                    return;

                // While the linear tutorial is unfinished, Escape brings up a native quit dialog
                // instead of closing the result; onAlertTouch handles the answer.
                if ((null != _tutoProvider) && (!_tutoProvider.LinearIsComplete) && null != localizer)
                {
                    // Subscribed for each dialog shown; onAlertTouch removes the subscription
                    // after the first answer.
                    Prime31.EtceteraAndroidManager.alertButtonClickedEvent += onAlertTouch;

                    Prime31.EtceteraAndroid.showAlert(
                          localizer.GetLocalizedText("POPUP_QUIT_ZZ_TITLE", "QUIT ZOMBIE ZONE"),
                          localizer.GetLocalizedText("LABEL_QUIT_ZZ", "Do you really want to quit Zombie Zone?"),
                          localizer.GetLocalizedText("BUTTON_YES", "YES"),
                          localizer.GetLocalizedText("BUTTON_NO", "NO"));
                }
                else
                {
                    // Once the tutorial is complete, or when it cannot be checked, Escape asks the
                    // map logic to collect the cached territory.
                    _mapLogicProvider.CollectCachedTerritory();
                }
            }
        }

        /// <summary>
        /// Compares the label of the button that was pressed with the localized YES text, and on a
        /// match sends the Android activity to the background without quitting the app.
        /// </summary>
        private void onAlertTouch(string button)
        {
            if (null != localizer)
            {
                // The comparison uses the localized text with no default, so it relies on the same
                // key that labelled the dialog's YES button.
                if (button.CompareTo(localizer.GetLocalizedText("BUTTON_YES")) == 0)
                {
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call<bool>("moveTaskToBack", true);
                    }
                }

                // Unsubscribes whatever button was pressed, but only inside the localizer check,
                // like the rest of this handler.
                Prime31.EtceteraAndroidManager.alertButtonClickedEvent -= onAlertTouch;
            }
        }

        /// <summary>
        /// First listener on the fight-animation end event; it clears the flag so Escape is handled
        /// again.
        /// </summary>
        private void overFightAnimation()
        {
            isFightAimationRunning = false;
        }

        /// <summary>
        /// Second listener on the same event: plays the victory or defeat sound and then starts the
        /// reward reveal.
        /// </summary>
        private void selectSound()
        {
            if (fight.OpponentWins == false)
            {
                SOLDERA.Sound.SoundFxManager.Instance.PlaySound(SOLDERA.Sound.SoundIds.OPEN_POPUP_FIGHT_VICTORY);
            }
            else
            {
                SOLDERA.Sound.SoundFxManager.Instance.PlaySound(SOLDERA.Sound.SoundIds.OPEN_POPUP_FIGHT_DEFEAT);
            }

            // Runs on defeat as well; the reward entries are filled only after a victory.
            rewardsAlignContent.Animate();
        }

        /// <summary>
        /// Fills the popup from the object returned by GetData, which has to be a territory or a
        /// task; with no data the popup is left as Awake set it up.
        /// </summary>
        public override void Load()
        {
            if (GetData() == null)
            {
                return;
            }

            // Both listeners are added before any content is filled, so the end of the animation
            // always clears the flag before the sound plays and the rewards animate.
            isFightAimationRunning = true;
            fightAnimation.AddEventListener("FightAnimation_DID_END", overFightAnimation);
            fightAnimation.AddEventListener("FightAnimation_DID_END", selectSound);

            // A territory popup also listens for state changes, both map-wide and on the territory
            // itself; OnDestroy removes the same listeners.
            if (GetData() is ITerritory)
            {
                _mapLogicProvider.AddEventListener("EVT_MAP_TERRITORY_STATE_CHANGED", onStateChanged);

                ITerritory territory = (ITerritory)GetData();
                // Any state change on this territory hides the popup through OnDispose.
                territory.AddEventListener("EVT_MAP_TERRITORY_STATE_CHANGED", OnDispose);

                fight = territory.FightingResults;
                currencyRewards = territory.Rewards;
                influencePointsReward = territory.RewardsInfluencePoints;
            }
            else if (GetData() is ITask)
            {
                // Entered for any ITask, but the value is cast to ITaskInstant, so tasks given
                // here have to implement that interface.
                ITaskInstant task = (ITaskInstant)GetData();
                task.AddEventListener("EVT_MDL_SHOULD_DISPOSE", OnDispose);

                fight = task.Fight;
                currencyRewards = task.TaskRewards;
                // Tasks give no influence points, so OnLoadRewards always hides the IP entry for
                // them.
                influencePointsReward = 0;
            }

            // determine whether victory or defeat
            UILabel title = titleLabel.GetComponent<UILabel>();

            // A fight counts as a victory exactly when OpponentWins is false; the same test also
            // decides the sound, the sliders and whether rewards are loaded.
            string text = string.Empty;
            if (fight.OpponentWins == false) // victory
            {
                // Victory shows the rewards and the win frame and leaves every button's visibility
                // as Awake set it.
                rewardsLabel.gameObject.SetActive(true);
                text = localizer.GetLocalizedText("LABEL_VICTORY", "VICTORY");
                winTransform.gameObject.SetActive(true);

                // Allow for proper animation reset next time wonder is opened
                glow.ResetColor();
            }
            else
            {
                // Defeat hides the rewards heading, shows the lose frame, tints the glow red and
                // then trims the buttons according to the data type.
                rewardsLabel.gameObject.SetActive(false);
                text = localizer.GetLocalizedText("LABEL_DEFEAT", "DEFEAT");
                looseTransform.gameObject.SetActive(true);

                // Set new glow default color to red for defeated battle
                glow.ChangeColor(Color.red);

                // Territory defeat keeps retry and later and drops OK; instant task defeat keeps
                // only OK.
                if (GetData() is ITerritory)
                {
                    // hide the OK button
                    okButton.gameObject.SetActive(false);
                }
                else if (GetData() is ITaskInstant)
                {
                    // show only the OK button
                    laterButton.gameObject.SetActive(false);
                    retryButton.gameObject.SetActive(false);
                }
            }
            // The title is set after both branches, so it always shows either the VICTORY or the
            // DEFEAT text.
            title.text = text;

            // load data for both sides
            OnLoadStatistics(fight);

            // load rewards only for victory
            if (fight.OpponentWins == false)
            {
                // Rewards are filled only after a victory, and the collect button can appear only
                // through their animation.
                OnLoadRewards();
            }

            // Lets the tutorial panel query this popup as a provider once the content is in place.
            TutorialPanel.Check(this, null);
        }

        #endregion

        #region privates

        /// <summary>
        /// Fills the four army lists, the damage bar and the four comparison frames; the boss
        /// lookup happens only for a territory held by a zombie boss.
        /// </summary>
        private void OnLoadStatistics(IFight fight)
        {
            Transform attackingTroopsTransform = NGUIUtility.GetInstance().Find(root, "AttackingTroops");
            UIArmy attackingTroopsArmy = attackingTroopsTransform.GetComponent<UIArmy>();
            Transform destroyedTroopsTransform = NGUIUtility.GetInstance().Find(root, "DestroyedTroops");
            UIArmy destroyedTroopsArmy = destroyedTroopsTransform.GetComponent<UIArmy>();
            Transform occupyingZombiesTransform = NGUIUtility.GetInstance().Find(root, "OccupyingZombies");
            UIArmy occupyingZombiesArmy = occupyingZombiesTransform.GetComponent<UIArmy>();
            Transform destroyedZombiesTransform = NGUIUtility.GetInstance().Find(root, "DestroyedZombies");
            UIArmy destroyedZombiesArmy = destroyedZombiesTransform.GetComponent<UIArmy>();
         
            // Both stay null for task data; a null enemy later hides the damage bar inside
            // setProgressBars.
            IZombieBossData boss = null;
            IEnemy enemy = null;

            if (GetData() is ITerritory)
            {
                ITerritory territory = GetData() as ITerritory;
                enemy = territory.Enemy;

                if (null != enemy && territory.Enemy.EnemyType == EnemyType.ZOMBIE_BOSS)
                {
                    boss = troopLogicProvider.GetBoss(enemy.ZombieBossIndex);
                }
            }

            // The player's starting troops and losses are loaded the same way for both outcomes.
            attackingTroopsArmy.LoadFighters(fight.MeStart);
            destroyedTroopsArmy.LoadFighters(fight.MeLosses);
            // On defeat, the destroyed-zombies list is shown only if at least one loss is an
            // ordinary troop, meaning not the boss troop type.
            if (fight.OpponentWins)
            {
                occupyingZombiesArmy.LoadBossWithFighters(boss, fight.OpponentStart);
                // This list is only counted to make that decision; the fighters shown come from
                // fight.OpponentLosses.
                IList<IFighterState> cleanOpponentLosses = new List<IFighterState>();
                IEnumerator<IFighterState> opponentLosses = fight.OpponentLosses;
                while (opponentLosses.MoveNext())
                {
                    IFighterState enemyFighterState = opponentLosses.Current;
                    if (enemyFighterState.FighterId.FighterType == FighterType.TROOP && 
                        enemyFighterState.FighterId.TroopType != TroopType.ZOMBIE_TYPE_BOSS)
                    {
                        cleanOpponentLosses.Add(enemyFighterState);
                    }
                }
                // Example: if the only opponent loss was the boss itself, the count is 0 and the
                // heading and list are hidden.
                if (cleanOpponentLosses.Count > 0)
                {
                    destroyedZombiesArmy.LoadFighters(fight.OpponentLosses);
                } else
                {
                    destroyedZombiesLabel.gameObject.SetActive(false);
                    destroyedZombiesTransform.gameObject.SetActive(false);
                }
                // Discarded at once; it only served the count check above.
                cleanOpponentLosses.Clear();
            }
            else
            {
                // On victory both opponent lists also receive the boss, so a boss fight shows the
                // boss among the occupying and destroyed enemies.
                occupyingZombiesArmy.LoadBossWithFighters(boss, fight.OpponentStart);
                destroyedZombiesArmy.LoadBossWithFighters(boss, fight.OpponentLosses); //add loses for armies
            }

            // setup damage progress
                setProgressBars(fight, enemy);

            // setup stats frame
            Transform statsTransform = content.FindChild("Stats");
            // Each stats frame holds four labels that setDataForStatFrame fills; missing frames or
            // labels are skipped there.
            Transform countFrameTransform = statsTransform.FindChild("CountFrame");
            Transform attackFrameTransform = statsTransform.FindChild("AttackFrame");
            Transform pvFrameTransform = statsTransform.FindChild("PVFrame");
            Transform speedFrameTransform = statsTransform.FindChild("SpeedFrame");

            // The player's value is always passed on the left and the opponent's on the right.
            setDataForStatFrame(countFrameTransform, fight.FightersCountMe, fight.FightersCountOpponent);
            setDataForStatFrame(attackFrameTransform, fight.AverageAttackMe, fight.AverageAttackOpponent);
            setDataForStatFrame(pvFrameTransform, fight.AverageDefenseMe, fight.AverageDefenseOpponent);
            setDataForStatFrame(speedFrameTransform, fight.AverageSpeedMe, fight.AverageSpeedOpponent);
        }

        /// <summary>
        /// Sets the two damage sliders as fractions of the enemy's initial life points and picks a
        /// colour for each; a missing enemy, fight or slider hides the whole bar.
        /// </summary>
        private void setProgressBars(IFight i_fight, IEnemy i_enemy)
        {
            // Task data never sets an enemy, so task results always hide the damage bar.
            if (null == damagesSliderAlpha || null == damagesSliderNormal || null == i_fight || null == i_enemy)
            {
                damagesProgressTransform.gameObject.SetActive(false);
                return;
            }

            // On victory only the start-of-fight life is shown. Example: 800 start life out of
            // 1000 initial gives 0.8 on the alpha slider.
            if (!i_fight.OpponentWins)
            {
                damagesSliderAlpha.gameObject.SetActive(true);
                damagesSliderNormal.gameObject.SetActive(false);
                damagesSliderAlpha.value = (float)i_fight.OpponentLifePointsStart / (float)i_enemy.InitialPVCount;
            }
            else
            {
                // On defeat the normal slider shows the remaining life over the starting life.
                // Example: initial 1000, start 800 and end 300 give alpha 0.8 and normal 0.3.
                damagesSliderAlpha.gameObject.SetActive(true);
                damagesSliderNormal.gameObject.SetActive(true);
                damagesSliderNormal.value = (float)i_fight.OpponentLifePointsEnd / (float)i_enemy.InitialPVCount;
                damagesSliderAlpha.value = (float)i_fight.OpponentLifePointsStart / (float)i_enemy.InitialPVCount;
            }

            // Colours are picked after the values are set, so each sprite reflects its own
            // slider's current fraction.
            setColorForSlider(damagesSliderAlpha, damagesSliderAlpha.gameObject.GetComponent<UISprite>());
            setColorForSlider(damagesSliderNormal, damagesSliderNormal.gameObject.GetComponent<UISprite>());
        }

        /// <summary>
        /// Above 0.66 the sprite is yellow, above 0.33 up to 0.66 it is orange, and 0.33 or below
        /// it is red; for example 0.66 gives orange and 0.33 gives red.
        /// </summary>
        private void setColorForSlider(UISlider i_slider, UISprite i_sprite)
        {
            if (null == i_slider || null == i_sprite)
                return;

            if (i_slider.value > 0.66f)
            {
                i_sprite.spriteName = "lifebar_map_content_yellow";
            }
            else if (i_slider.value > 0.33f && i_slider.value <= 0.66f)
            {
                i_sprite.spriteName = "lifebar_map_content_orange";
            }
            else
            {
                i_sprite.spriteName = "lifebar_map_content_red";
            }
        }

        /// <summary>
        /// Shows one value on each side and uses a plain and a Min label per side; the larger value
        /// keeps its plain label and the smaller keeps its Min label.
        /// </summary>
        private void setDataForStatFrame(Transform i_parent, int i_left, int i_right)
        {
            if (null == i_parent)
                return;

            Transform countLeftTransf = i_parent.FindChild("CountLeft");
            Transform countLeftMinTransf = i_parent.FindChild("CountLeftMin");
            Transform countRightTransf = i_parent.FindChild("CountRight");
            Transform countRightMinTransf = i_parent.FindChild("CountRightMin");

            // If any of the four labels is missing, the frame is left untouched.
            if (null == countLeftTransf || null == countLeftMinTransf || null == countRightTransf || null == countRightMinTransf)
                return;

            UILabel countLeftLabel = countLeftTransf.GetComponent<UILabel>();
            UILabel countLeftMinLabel = countLeftMinTransf.GetComponent<UILabel>();
            UILabel countRightLabel = countRightTransf.GetComponent<UILabel>();
            UILabel countRightMinLabel = countRightMinTransf.GetComponent<UILabel>();

            countLeftLabel.text = i_left.ToString();
            countLeftMinLabel.text = i_left.ToString();
            countRightLabel.text = i_right.ToString();
            countRightMinLabel.text = i_right.ToString();

            // Example: left 12 and right 8 leave CountLeft showing 12 and CountRightMin showing 8.
            // A tie leaves both values in the Min labels.
            if (i_left > i_right)
            {
                countLeftMinLabel.text = string.Empty;
                countRightLabel.text = string.Empty;
            }
            else if (i_left < i_right)
            {
                countLeftLabel.text = string.Empty;
                countRightMinLabel.text = string.Empty;
            }
            else
            {
                countLeftLabel.text = string.Empty;
                countRightLabel.text = string.Empty;
            }
        }


        /// <summary>
        /// Writes each non-zero reward into its entry and hides the rest, then prepares the layout
        /// animation; only a zombie boss territory starts it here, otherwise selectSound starts it
        /// after the fight animation.
        /// </summary>
        private void OnLoadRewards()
        {
            // get rewards object references
            Transform rewardsTCTransform = NGUIUtility.GetInstance().Find(rewardsTransform, "TC");
            Transform rewardsCC1Transform = NGUIUtility.GetInstance().Find(rewardsTransform, "CC1");
            Transform rewardsCC2Transform = NGUIUtility.GetInstance().Find(rewardsTransform, "CC2");
            Transform rewardsCC3Transform = NGUIUtility.GetInstance().Find(rewardsTransform, "CC3");
            Transform rewardsSCTransform = NGUIUtility.GetInstance().Find(rewardsTransform, "SC");
            Transform rewardsIPTransform = NGUIUtility.GetInstance().Find(rewardsTransform, "IP");

            // A null transaction yields null items, so every currency entry below is hidden.
            TransactionItem rewardTC = currencyRewards == null ? null : currencyRewards.GetItem(CurrencyType.TROOP_CURRENCY);
            TransactionItem rewardCC1 = currencyRewards == null ? null : currencyRewards.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_1);
            TransactionItem rewardCC2 = currencyRewards == null ? null : currencyRewards.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_2);
            TransactionItem rewardCC3 = currencyRewards == null ? null : currencyRewards.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_3);
            TransactionItem rewardSC = currencyRewards == null ? null : currencyRewards.GetItem(CurrencyType.STRONG_CURRENCY);

            // TC
            if (null != rewardTC && rewardTC.Value != 0)
            {
                // An entry is shown only if the item exists and its value is non-zero; negative
                // values are shown as they are.
                rewardsTCTransform.GetComponentInChildren<UILabel>().text = rewardTC.Value.ToString();
            }
            else
            {
                rewardsTCTransform.gameObject.SetActive(false);
            }

            // CC1
            if (null != rewardCC1 && rewardCC1.Value != 0)
            {
                rewardsCC1Transform.GetComponentInChildren<UILabel>().text = rewardCC1.Value.ToString();
            }
            else
            {
                rewardsCC1Transform.gameObject.SetActive(false);
            }

            // CC2
            if (null != rewardCC2 && rewardCC2.Value != 0)
            {
                rewardsCC2Transform.GetComponentInChildren<UILabel>().text = rewardCC2.Value.ToString();
            }
            else
            {
                rewardsCC2Transform.gameObject.SetActive(false);
            }

            // CC3
            if (null != rewardCC3 && rewardCC3.Value != 0)
            {
                rewardsCC3Transform.GetComponentInChildren<UILabel>().text = rewardCC3.Value.ToString();
            }
            else
            {
                rewardsCC3Transform.gameObject.SetActive(false);
            }

            // SC
            if (null != rewardSC && rewardSC.Value != 0)
            {
                rewardsSCTransform.GetComponentInChildren<UILabel>().text = rewardSC.Value.ToString();
            }
            else
            {
                rewardsSCTransform.gameObject.SetActive(false);
            }

            // IP
            if (influencePointsReward != 0)
            {
                // Influence points come from the territory; tasks set them to 0, so this entry is
                // hidden for them.
                rewardsIPTransform.GetComponentInChildren<UILabel>().text = influencePointsReward.ToString();
            }
            else
            {
                rewardsIPTransform.gameObject.SetActive(false);
            }

            // prepare animation
            rewardsAlignContent.PrepareAnimation();

            // The boss case animates at once instead of waiting for the fight-animation event;
            // selectSound calls Animate again when that event fires.
            if (GetData() is ITerritory)
            {
                //animate
                ITerritory territory = GetData() as ITerritory;
                // Enemy is checked for null first, so a territory without an enemy waits for the
                // event.
                if (null != territory.Enemy && territory.Enemy.EnemyType == EnemyType.ZOMBIE_BOSS)
                {
                    rewardsAlignContent.Animate();
                }
            }

        }

        /// <summary>
        /// Called by the rewards layout when its animation finishes; showing the button here is
        /// what lets GetFocusTransform point the tutorial at it.
        /// </summary>
        public void OnRewardsAnimationEnded(UIAlignContent alignContent)
        {
            //avoid display collect button before animation end
            collectButton.gameObject.SetActive(true);
            // Brings the button above the reward widgets so it can be seen and tapped.
            NGUITools.BringForward(collectButton.gameObject);
            // Tells the tutorial panel to check again, now that the collect button is active.
            TutorialPanel.Check();
        }

        /// <summary>
        /// Detaches both fight-animation listeners, plays the collect sound and sends one particle
        /// event carrying the rewards and influence points, with the collect button as the source,
        /// before calling the caller's callback.
        /// </summary>
        public void OnTouchCollect(Transform button)
        {
            // Each button handler removes the same two listeners, so an animation end that arrives
            // later no longer reaches this popup.
            fightAnimation.RemoveEventListener("FightAnimation_DID_END", selectSound);
            fightAnimation.RemoveEventListener("FightAnimation_DID_END", overFightAnimation);
            SOLDERA.Sound.SoundFxManager.Instance.PlaySound(SOLDERA.Sound.SoundIds.TAP_BUTTON_COLLECT);

            //Particle emit

            _particleEvent.SetMultiple(currencyRewards, (int)influencePointsReward, ParticleEvent.SystemType.Explosion);
            _particleEvent.SourceEntity = collectButton.GetComponent<UIWidget>();
            _plugin.DispatchEventToController("EVT_CTRL_PARTICLE_MULTIPLE_SYSTEMS", _particleEvent);



            // Each handler checks for a null callback first, so a button with no handler assigned
            // only does the shared cleanup.
            if (OnCollect != null)
                OnCollect(this);
        }

        /// <summary>
        /// Same cleanup as collect, without sound or particles, then hands control to the retry
        /// callback.
        /// </summary>
        public void OnTouchRetry(Transform button)
        {
            fightAnimation.RemoveEventListener("FightAnimation_DID_END", selectSound);
            fightAnimation.RemoveEventListener("FightAnimation_DID_END", overFightAnimation);
            if (OnRetry != null)
                OnRetry(this);
        }

        /// <summary>
        /// Same cleanup, then the later callback.
        /// </summary>
        public void OnTouchLater(Transform button)
        {
            fightAnimation.RemoveEventListener("FightAnimation_DID_END", selectSound);
            fightAnimation.RemoveEventListener("FightAnimation_DID_END", overFightAnimation);
            if (OnLater != null)
                OnLater(this);
        }

        /// <summary>
        /// Same cleanup, then the OK callback, which defeats on instant tasks rely on because OK is
        /// the only button left.
        /// </summary>
        public void OnTouchOk(Transform button)
        {
            fightAnimation.RemoveEventListener("FightAnimation_DID_END", selectSound);
            fightAnimation.RemoveEventListener("FightAnimation_DID_END", overFightAnimation);
            if (OnOk != null)
                OnOk(this);
        }

        /// <summary>
        /// Shared listener for the territory state change and the task dispose events; it only
        /// hides the popup.
        /// </summary>
        private void OnDispose()
        {
            Hide();
        }

        /// <summary>
        /// Hides both sliders and completes any pending fight-related tutorial steps before the
        /// base class hides the popup.
        /// </summary>
        public override void Hide()
        {
            damagesSliderAlpha.gameObject.SetActive(false);
            damagesSliderNormal.gameObject.SetActive(false);

            // Runs before base.Hide.
            _onHideDelayed();

            base.Hide();
        }

        /// <summary>
        /// While the linear tutorial is still running, completes each consecutive current step of
        /// the battle-end wait or fight-collect type, one dispatch per step.
        /// </summary>
        private void _onHideDelayed()
        {
            // Reads the tutorial provider without a null check, unlike Update, so Hide needs that
            // service to be registered.
            if (!_tutoProvider.LinearIsComplete)
            {
                ITutorialLinearStep currentStep = _tutoProvider.LinearCurrentStep;
                TutorialEvent data = new TutorialEvent();

                data.TutorialId = TutorialId.TUT_LINEAR_MAIN;

                // The loop ends only if each dispatch moves LinearCurrentStep on before the next
                // check; the event data is reused, and only its step type changes.
                while (currentStep.Type == Com.NordeVo.Calls.Dto.TutorialsLinearStepType.STEP_USER_WAIT_BATTEL_END_KEY ||
                       currentStep.Type == Com.NordeVo.Calls.Dto.TutorialsLinearStepType.STEP_USER_FIGHT_COLLECT_KEY)
                {
                    data.LinearStepType = currentStep.Type;
                    _frontDispatcher.DispatchEvent("EVT_TUTO_CTRL_LINEAR_SET_STEP_COMPLETE", data);

                    // Read again after each dispatch, so two matching steps in a row are both
                    // completed by one Hide.
                    currentStep = _tutoProvider.LinearCurrentStep;
                }
            }
        }

        /// <summary>
        /// Removes the listeners that Load added for the same data type, unregisters from the
        /// tutorial panel and drops every callback so nothing outside keeps calling into this
        /// destroyed popup.
        /// </summary>
        public override void OnDestroy()
        {
            if (GetData() is ITerritory)
            {
                ITerritory territory = GetData() as ITerritory;
                _mapLogicProvider.RemoveEventListener("EVT_MAP_TERRITORY_STATE_CHANGED", onStateChanged);
                territory.RemoveEventListener("EVT_MAP_TERRITORY_STATE_CHANGED", OnDispose);
            }
            else if (GetData() is ITask)
            {
                ITaskInstant task = (ITaskInstant)GetData();
                task.RemoveEventListener("EVT_MDL_SHOULD_DISPOSE", OnDispose);
            }

            // Pairs with the registration made by TutorialPanel.Check in Load.
            TutorialPanel.RemoveProvider(this);

            // Breaks the link from the rewards layout back to this instance.
            rewardsAlignContent.OnAnimationEnded = null;

            OnCollect = null;
            OnRetry = null;
            OnLater = null;
            OnOk = null;

            base.OnDestroy();
        }
        #endregion

        /// <summary>
        /// Map-wide state listener: ignores events that are not a MapEvent or that concern another
        /// territory, and hides the popup when this territory becomes a clean zone.
        /// </summary>
        private void onStateChanged(IEventData data)
        {
            ITerritory territory = GetData() as ITerritory;

            // Territory not set yet
            if (null == territory)
                return;

            // Wrong data type
            MapEvent ev = data as MapEvent;
            // Each guard returns silently, so unrelated or malformed events have no effect.
            if (null == ev)
                return;

            // Not the right territory, skipping
            if (territory.TerritoryId != ev.TerritoryID)
                return;

            // Territory not available anymore?
            if (ev.Territory.TerritoryStateType == TerritoryStateType.CLEAN_ZONE)
                Hide();
        }

        #region TutorialPanelProvider

        /// <summary>
        /// Hides the hints during the fight-collect step of the main linear tutorial; any other id
        /// or step gets null.
        /// </summary>
        public bool? GetHintsVisibility(TutorialId id, ITutorialLinearStep step)
        {
            if (id == TutorialId.TUT_LINEAR_MAIN)
            {
                if (step.Type == Com.NordeVo.Calls.Dto.TutorialsLinearStepType.STEP_USER_FIGHT_COLLECT_KEY)
                {
                    return false;
                }
            }

            return null;
        }

        /// <summary>
        /// The provider members that return null or do nothing give this panel no value for that id
        /// and step.
        /// </summary>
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
        /// Points the tutorial at the collect button only when it is active, the step is the main
        /// tutorial's fight-collect step and the map's NGUI positioning camera is active.
        /// </summary>
        public Transform GetFocusTransform(TutorialId id, ITutorialLinearStep step)
        {
            // Collect stays inactive until the reward animation ends, so before that this returns
            // null, even in the matching step.
            if (collectButton.gameObject.activeSelf &&
                id == TutorialId.TUT_LINEAR_MAIN &&
                step.Type == Com.NordeVo.Calls.Dto.TutorialsLinearStepType.STEP_USER_FIGHT_COLLECT_KEY &&
                Map.Map.Instance.NguiPositioningCamera.gameObject.activeSelf)
            {
                return collectButton;
            }

            return null;
        }

        public Map.Utils.ITileCoordQr GetFocusTileCoordinate(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public Vector3? GetFocusPosition(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public Primitive.Size? GetFocusSize(TutorialId id, ITutorialLinearStep step)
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
        /// Sets the arrow angle only for the main tutorial's fight-collect step.
        /// </summary>
        public float? GetArrowRotation(TutorialId id, ITutorialLinearStep step)
        {
            if (id == TutorialId.TUT_LINEAR_MAIN &&
                step.Type == Com.NordeVo.Calls.Dto.TutorialsLinearStepType.STEP_USER_FIGHT_COLLECT_KEY)
            {
                // 45 + 180 gives 225 degrees.
                return 45f + 180f;
            }

            return null;
        }

        public string GetArrowText(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        /// <summary>
        /// Hides the progression display during the same fight-collect step; other cases return
        /// null.
        /// </summary>
        public bool? GetProgressionVisibility(TutorialId id, ITutorialLinearStep step)
        {
            if (id == TutorialId.TUT_LINEAR_MAIN &&
                step.Type == Com.NordeVo.Calls.Dto.TutorialsLinearStepType.STEP_USER_FIGHT_COLLECT_KEY)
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
        /// The three tutorial lifecycle callbacks have empty bodies, so this popup does not react
        /// to tutorial loads, step changes or completions.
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
