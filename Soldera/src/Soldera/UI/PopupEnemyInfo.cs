/*
 * Shows details for the enemy passed as popup data. Awake resolves the localizer and troop logic
 * provider and finds the nest and boss panels and their rows by name. Load casts the data to an
 * enemy and fills either the nest panel or the boss panel, depending on enemy type, with localized
 * captions, the army roster and the stats. Both fillers point countDownLabel at the shown panel's
 * timer label. tickListener then writes the remaining time there once a second. It is unsubscribed
 * when another enemy is loaded and on destroy, and OnTouchOk forwards to the OnOk callback.
 */
using UnityEngine;
using System;
using SOLDERA.UI;
using SOLDERA.Utility;
using SOLDERA.Timer;
using Com.NordeVo.Core;
using Com.NordeVo;
using Com.NordeVo.Localization;
using Troops;
using Fight;

namespace SOLDERA.UI
{
    public class PopupEnemyInfo : PopupMessage
    {
        private UnityEngine.Transform root;

        /// <summary>
        /// Invoked with this popup by OnTouchOk; cleared in OnDestroy.
        /// </summary>
        public PopupEnemyInfo.OkCallback OnOk;

        private Com.NordeVo.Core.Plugin plugin;
        /// <summary>
        /// Enemy currently displayed; its countdown keeps tickListener registered until another
        /// enemy is loaded or the popup is destroyed.
        /// </summary>
        private Troops.IEnemy enemy;

        /// <summary>
        /// Amount label of the timer row on whichever panel Load last filled; tickListener writes
        /// into it, so it has to be set before the first tick.
        /// </summary>
        private UILabel countDownLabel;
        private UnityEngine.Transform nestTransform;
        private UnityEngine.Transform bossTransform;

        private UnityEngine.Transform nestAttackRangeTransform;
        private UnityEngine.Transform nestTimerTransform;
        private UnityEngine.Transform nestConstitutionTransform;
        private UnityEngine.Transform nestZombiesTransform;
        private UIArmy nestZombiesArmy;
        private UnityEngine.Transform bossAttackTransform;
        private UnityEngine.Transform bossDefenseTransform;
        private UnityEngine.Transform bossSpeedTransform;
        private UnityEngine.Transform bossTimerTransform;
        private UnityEngine.Transform bossFollowersTransform;
        private UnityEngine.Transform bossZombiesTransform;
        private UnityEngine.Transform bossSpriteTransform;
        private UnityEngine.Transform bossNameTransform;
        private UIArmy bossZombiesArmy;
        private ILocalizer localizer;
        private Troops.ITroopLogicProvider troopLogicProvider;


        public PopupEnemyInfo()
        {

        }

        /// <summary>
        /// AttackRange and Constitution are searched from the popup root, while the other rows are
        /// searched inside their own panel, and each Zombies row is looked up under its parent row
        /// to get its UIArmy.
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            plugin = Plugin.Instance;
            localizer = plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
            troopLogicProvider = plugin.GetGameActor<Troops.ITroopLogicProvider>();

            root = this.gameObject.transform;

            //nest
            nestTransform = NGUIUtility.GetInstance().Find(root, "Nest");
            //boss
            bossTransform = NGUIUtility.GetInstance().Find(root, "Boss");

            //nest
            nestAttackRangeTransform = NGUIUtility.GetInstance().Find(root, "AttackRange");
            nestTimerTransform = NGUIUtility.GetInstance().Find(nestTransform, "Timer");

            nestConstitutionTransform = NGUIUtility.GetInstance().Find(root, "Constitution");
            nestZombiesTransform = NGUIUtility.GetInstance().Find(nestConstitutionTransform, "Zombies");
            nestZombiesArmy = nestZombiesTransform.GetComponent<UIArmy>();

            //boss            
            bossAttackTransform = NGUIUtility.GetInstance().Find(bossTransform, "Attack");
            bossDefenseTransform = NGUIUtility.GetInstance().Find(bossTransform, "Defense");
            bossSpeedTransform = NGUIUtility.GetInstance().Find(bossTransform, "Speed");
            bossTimerTransform = NGUIUtility.GetInstance().Find(bossTransform, "Timer");
            bossFollowersTransform = NGUIUtility.GetInstance().Find(bossTransform, "Followers");
            bossZombiesTransform = NGUIUtility.GetInstance().Find(bossFollowersTransform, "Zombies");
            bossZombiesArmy = bossZombiesTransform.GetComponent<UIArmy>();
            bossNameTransform = NGUIUtility.GetInstance().Find(bossTransform, "BossName");
            bossSpriteTransform = NGUIUtility.GetInstance().Find(bossTransform, "Sprite");

        }

        public override void Load()
        {
            base.Load();
            // Without data nothing changes, and the previous enemy's listener stays registered.
            if (GetData() == null)
            {
                return;
            }

            // Unsubscribe from the previously shown enemy first, so a reused popup stops updating
            // from an old countdown.
            if (enemy != null && enemy.EnemyCountdown != null)
            {
                enemy.EnemyCountdown.RemoveTickListener(tickListener);
            }
            // Non-null data of another type throws InvalidCastException here.
            enemy = (Troops.IEnemy)GetData();

            string title = localizer.GetLocalizedText("POPUP_ENEMY_INFO_TITLE", "INFORMATIONS");
            SetTitle(title);


            if (enemy != null)
            {
                // Only nests and bosses fill a panel and set countDownLabel; any other type leaves
                // both panels and the label as they were.
                if (enemy.EnemyType == Troops.EnemyType.ZOMBIE_NEST)
                {
                    onLoadNest(enemy);
                }
                else if (enemy.EnemyType == Troops.EnemyType.ZOMBIE_BOSS)
                {
                    onLoadBoss(enemy);
                }
            }

            //timer
            if (enemy.EnemyCountdown != null)
            {
                // Registers for one-second ticks and calls the listener at once, so the label
                // shows the time before the first tick arrives.
                enemy.EnemyCountdown.AddTickListener(tickListener, TickInterval.SECOND_1);
                tickListener(enemy.EnemyCountdown);
            }
        }

        /// <summary>
        /// Shows the nest panel, then fills its captions, the army roster and the current attack
        /// range, and points countDownLabel at the nest timer's Amount label.
        /// </summary>
        private void onLoadNest(Troops.IEnemy enemy)
        {
            bossTransform.gameObject.SetActive(false);
            nestTransform.gameObject.SetActive(true);

            nestAttackRangeTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_ATTACK_RANGE", "Attack Range");
            nestTimerTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_TIMER", "Timer");
            nestConstitutionTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_CONSTITUTION", "Constitution");
            if (enemy != null)
            {
                nestZombiesArmy.LoadArmy(enemy.Army);
            }
            nestAttackRangeTransform.FindChild("Amount").GetComponent<UILabel>().text = enemy.CurrentAttackRange.ToString();
            countDownLabel = nestTimerTransform.FindChild("Amount").GetComponent<UILabel>();

        }

        /// <summary>
        /// Shows the boss panel and fills it from the boss data looked up by the enemy field's
        /// ZombieBossIndex; the stats come from casting that data to Fight.IFighter, which throws
        /// if the data object does not implement it.
        /// </summary>
        private void onLoadBoss(Troops.IEnemy territory)
        {
            bossTransform.gameObject.SetActive(true);
            nestTransform.gameObject.SetActive(false);

            //get informations of boss
            Troops.IZombieBossData boss = troopLogicProvider.GetBoss(enemy.ZombieBossIndex);
            Debug.Log(boss.BossName);

            string bossName = boss.BossName;
            bossNameTransform.GetComponent<UILabel>().text = bossName;

            bossAttackTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_ATTACK", "Attack");
            bossDefenseTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_DEFENSE", "Defense");
            bossSpeedTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_SPEED", "Speed");
            bossTimerTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_TIMER", "Timer");
            bossFollowersTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_FOLLOWERS", "Followers");
            if (enemy != null)
            {
                // The followers roster is loaded only when the enemy has an army; otherwise it
                // keeps what it showed before.
                if (enemy.Army != null)
                {
                    bossZombiesArmy.LoadArmy(enemy.Army);
                }
            }

            //stats of boss
            bossAttackTransform.FindChild("Amount").GetComponent<UILabel>().text = ((Fight.IFighter)boss).Abilities.Attack.ToString();
            bossDefenseTransform.FindChild("Amount").GetComponent<UILabel>().text = ((Fight.IFighter)boss).Abilities.Defense.ToString();
            bossSpeedTransform.FindChild("Amount").GetComponent<UILabel>().text = ((Fight.IFighter)boss).Abilities.Speed.ToString();

            // The full-body texture is delivered to _onBossTextureLoaded, which builds the sprite.
            BossSceneManager.GetBossTexture(boss.BossSpriteFullBodyAlive, _onBossTextureLoaded);

            countDownLabel = bossTimerTransform.FindChild("Amount").GetComponent<UILabel>();
        }

        /// <summary>
        /// A null texture leaves the sprite unchanged. The sprite is cut from pixel (0,0) with size
        /// 512 by 1024 and pivot at its bottom-left corner, so the texture must be at least that
        /// large for Sprite.Create to accept the rect.
        /// </summary>
        private void _onBossTextureLoaded(Texture2D texture)
        {
            if (null == texture)
            {
                return;
            }

            Rect spriteRect = new Rect(0, 0, 512f, 1024f);
            bossSpriteTransform.GetComponent<UI2DSprite>().sprite2D = Sprite.Create(texture, spriteRect, Vector2.zero);
        }

        private IDateProvider __dateProvider;
        /// <summary>
        /// Fetched from the plugin on first use and cached; a null result is looked up again on the
        /// next access.
        /// </summary>
        private IDateProvider _dateProvider
        {
            get
            {
                if (__dateProvider != null)
                {
                    return __dateProvider;
                }
                return __dateProvider = plugin.GetGameActor<IDateProvider>();
            }
        }

        /// <summary>
        /// Under one second left, including an end already passed, shows the imminent text: 0.4
        /// seconds gives TotalSeconds 0.4, below 1, while 75 seconds goes to the date provider for
        /// formatting. The same method reference is used to add and remove the listener, so removal
        /// matches the subscription.
        /// </summary>
        public void tickListener(SOLDERA.Timer.Countdown countDownTick)
        {
            if (countDownTick == null || countDownTick.GetTimeSpanToEnd().TotalSeconds < 1)
            {
                //0 seconds -> imminent
                countDownLabel.text = localizer.GetLocalizedText("LABEL_IMMINENT", "IMMINENT");
                Debug.Log(countDownLabel.text);
            }
            else
            {
                //update timeleft of time
                countDownLabel.text = _dateProvider.GetTimeSpanToLocalizedString(countDownTick.GetTimeSpanToEnd());
                Debug.Log(countDownLabel.text);
            }
        }

        /// <summary>
        /// The touched transform is not used; the popup itself is passed to OnOk when a callback is
        /// set.
        /// </summary>
        public void OnTouchOk(UnityEngine.Transform transform)
        {
            if (this.OnOk != null)
            {
                this.OnOk(this);
            }
        }

        /// <summary>
        /// Unsubscribes so the countdown no longer calls into this popup's labels, and drops OnOk
        /// before the base teardown.
        /// </summary>
        public override void OnDestroy()
        {
            if (enemy != null)
            {
                if (enemy.EnemyCountdown != null)
                {
                    enemy.EnemyCountdown.RemoveTickListener(tickListener);
                }
            }

            this.OnOk = null;
            base.OnDestroy();
        }

        /// <summary>
        /// Signature of OnOk; receives the popup whose OK was touched.
        /// </summary>
        public delegate void OkCallback(Popup popup);
    }
}
