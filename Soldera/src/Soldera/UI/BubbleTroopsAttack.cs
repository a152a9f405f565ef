/*
 * Shows a bubble that offers to attack the enemy on a territory, filling one panel with the
 * player's army and one with the enemy's. Awake caches named child transforms, their UIArmy
 * components and the troop logic provider. Load then reads the territory from GetData, picks the
 * zone, nest or boss layout by enemy type, and afterwards consults the tutorial panel. The buttons
 * forward to the OnLater and OnAttack delegates or open an enemy info popup. Tutorial answers are
 * given only for STEP_ATTACK_ZONE of TUT_LINEAR_MAIN.
 */
using System;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;
using SOLDERA.Map;
using SOLDERA.Tutorial;
using SOLDERA.Utility;
using Troops;
using UnityEngine;
using Com.NordeVo.Localization;
using TutorialId = SOLDERA.Tutorial.TutorialId;
using EnemyType = Troops.EnemyType;

namespace SOLDERA.UI
{
    public class BubbleTroopsAttack : BubbleBasic, TutorialPanelProvider
    {
        private Transform root;
        private Transform messageTransform;
        private Transform laterButtonTransform;
        private Transform attackButtonTransform;
        private Transform moreButtonTransform;

        private Transform troopsTransform;
        private UIArmy troopsArmy;

        private Transform zombiesTransform;
        private UIArmy zombiesArmy;

        /// <summary>
        /// The touched button is ignored; the bubble passes itself to OnLater, and nothing happens
        /// when no listener is set.
        /// </summary>
        public void OnTouchLater(Transform button)
        {
            if(this.OnLater != null) {
                this.OnLater(this);
            }
        }

        /// <summary>
        /// GetData is cast to ITerritory with no type check, so other data throws
        /// InvalidCastException. The More button that leads here is shown by the nest and boss
        /// layouts and hidden by the zone layout.
        /// </summary>
        public void OnTouchMore(Transform button)
        {
            ITerritory territory = (ITerritory)this.GetData();
            IEnemy enemy = territory.Enemy;
            PopupEnemyInfo popup = PopupManager.GetInstance().CreatePopupEnemyInfo(enemy);
            popup.OnOk = new PopupEnemyInfo.OkCallback(OnTouchEnemyInfoOk);
        }

        private void OnTouchEnemyInfoOk(Popup popup)
        {
            popup.Hide();
        }

        /// <summary>
        /// Same pattern as OnTouchLater: the bubble passes itself to OnAttack if a listener is set.
        /// </summary>
        public void OnTouchAttack(Transform button)
        {
            if(this.OnAttack != null) {
                this.OnAttack(this);
            }
        }

        public delegate void LaterCallback(Bubble bubble);
        public LaterCallback OnLater;

        public delegate void AttackCallback(Bubble bubble);
        public AttackCallback OnAttack;

        #region Overriden

        /// <summary>
        /// Both are filled in Awake, and Load depends on them: every layout method asks plugin for
        /// the localizer, and onLoadBoss uses troopsLogicProvider.
        /// </summary>
        private Plugin plugin;
        private ITroopLogicProvider troopsLogicProvider;

        override public void Awake()
        {
            base.Awake();

            this.plugin = Plugin.Instance;
            this.troopsLogicProvider = plugin.GetGameActor<ITroopLogicProvider>();

            // Cache des components
            this.root = gameObject.transform;
            // Find looks children up by name under root, so the prefab must keep the names
            // Message, LaterButton, AttackButton and MoreButton for the layout methods to reach
            // these objects.
            this.messageTransform = NGUIUtility.GetInstance().Find(root, "Message");
            this.laterButtonTransform = NGUIUtility.GetInstance().Find(root, "LaterButton");
            this.attackButtonTransform = NGUIUtility.GetInstance().Find(root, "AttackButton");
            this.moreButtonTransform = NGUIUtility.GetInstance().Find(root, "MoreButton");

            this.troopsTransform = NGUIUtility.GetInstance().Find(root, "Troops");
            // Troops and Zombies are dereferenced right away, so both children must exist for
            // Awake to complete, and each needs a UIArmy for the army loads in Load.
            this.troopsArmy = this.troopsTransform.GetComponent<UIArmy>();

            this.zombiesTransform = NGUIUtility.GetInstance().Find(root, "Zombies");
            this.zombiesArmy = this.zombiesTransform.GetComponent<UIArmy>();
        }

        override public void Load()
        {
            base.Load();

            // On récupère les data
            ITerritory territory = (ITerritory)this.GetData();
            // The data must be an ITerritory. A null Enemy skips every layout, so the texts and
            // armies keep what they held before.
            IEnemy enemy = territory.Enemy;

            if(enemy != null) {
                if(enemy.EnemyType == EnemyType.ZOMBIES) {
                    this.onLoadZone(territory);
                } else if(enemy.EnemyType == EnemyType.ZOMBIE_NEST) {
                    this.onLoadNest(territory);
                } else if(enemy.EnemyType == EnemyType.ZOMBIE_BOSS) {
                    this.onLoadBoss(territory);
                }
            }

            TutorialPanel.Check(this);

            // This must follow the layout call: onLoadZone sets LaterButton active, and this step
            // hides it again while TUT_LINEAR_MAIN runs, so Later stays hidden for every enemy
            // type.
            if(TutorialPanel.IsTutorial(TutorialId.TUT_LINEAR_MAIN)) {
                this.laterButtonTransform.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The zone layout shows Later and hides More, then fills the title, message and button
        /// labels from localization keys, each paired with an English default string.
        /// </summary>
        public void onLoadZone(ITerritory territory)
        {
            // On masque le bouton détails
            this.moreButtonTransform.gameObject.SetActive(false);
            this.laterButtonTransform.gameObject.SetActive(true);

            ILocalizer localizer = this.plugin.GetGameActor<ILocalizer>();

            // On récupère les textes localisés
            string title = localizer.GetLocalizedText("BUBBLE_TROOPS_ATTACK_TITLE", "ATTACK BUILDING");
            this.SetTitle(title);

            string message = localizer.GetLocalizedText("BUBBLE_TROOPS_ATTACK_DESCRIPTION", "Your troops are ready to attack!");
            // Message must carry a UILabel, and each button must have a UILabel among its
            // children, or the text assignments throw NullReferenceException.
            this.messageTransform.GetComponent<UILabel>().text = message;

            this.laterButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_LATER", "LATER");
            this.attackButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_ATTACK", "ATTACK");

            // territory.Enemy is not null here, since Load calls the layout methods only after
            // checking it.
            this.troopsArmy.LoadArmy(territory.Army);
            this.zombiesArmy.LoadArmy(territory.Enemy.Army);
        }

        /// <summary>
        /// The nest layout reverses the button choice: More is shown and Later hidden, leaving the
        /// player only details or attack.
        /// </summary>
        public void onLoadNest(ITerritory territory)
        {
            // On affiche le bouton détails
            this.moreButtonTransform.gameObject.SetActive(true);
            this.laterButtonTransform.gameObject.SetActive(false);

            ILocalizer localizer = this.plugin.GetGameActor<ILocalizer>();

            // On récupère les textes localisés
            string title = localizer.GetLocalizedText("BUBBLE_NEST_TROOPS_ATTACK_TITLE", "ATTACK NEST");
            this.SetTitle(title);

            string message = localizer.GetLocalizedText("BUBBLE_NEST_TROOPS_ATTACK_DESCRIPTION", "Reduce the nest attack range by attacking the nest before the end of the timer.");
            this.messageTransform.GetComponent<UILabel>().text = message;

            this.moreButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_DETAILS", "DETAILS");
            this.attackButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_ATTACK", "ATTACK");

            this.troopsArmy.LoadArmy(territory.Army);
            this.zombiesArmy.LoadArmy(territory.Enemy.Army);
        }

        public void onLoadBoss(ITerritory territory)
        {
            // On affiche le bouton détails
            this.moreButtonTransform.gameObject.SetActive(true);
            this.laterButtonTransform.gameObject.SetActive(false);

            ILocalizer localizer = this.plugin.GetGameActor<ILocalizer>();

            // On récupère les textes localisés
            string title = localizer.GetLocalizedText("BUBBLE_BOSS_TROOPS_ATTACK_TITLE", "ATTACK BOSS");
            this.SetTitle(title);

            string message = localizer.GetLocalizedText("BUBBLE_BOSS_TROOPS_ATTACK_DESCRIPTION", "Kill the boss before the end of the timer !");
            this.messageTransform.GetComponent<UILabel>().text = message;

            this.moreButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_DETAILS", "DETAILS");
            this.attackButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_ATTACK", "ATTACK");

            this.troopsArmy.LoadArmy(territory.Army);
            // The enemy panel needs the boss definition, fetched from troopsLogicProvider by
            // ZombieBossIndex, together with the enemy army, instead of the plain LoadArmy used
            // for zones and nests.
            this.zombiesArmy.LoadBossWithArmy(this.troopsLogicProvider.GetBoss(territory.Enemy.ZombieBossIndex), territory.Enemy.Army);
        }

        /// <summary>
        /// Removes the bubble from TutorialPanel and drops both callbacks before base cleanup.
        /// Afterwards the tutorial panel no longer holds this bubble and the bubble no longer holds
        /// its listeners.
        /// </summary>
        public override void OnDestroy()
        {
            TutorialPanel.RemoveProvider(this);
            this.OnLater = null;
            this.OnAttack = null;
            base.OnDestroy();
        }

        /// <summary>
        /// Returns true only when id is TUT_LINEAR_MAIN and the step is STEP_ATTACK_ZONE, and null
        /// otherwise. Because &amp;&amp; short-circuits, step is read only after id matches.
        /// </summary>
        public bool? GetHintsVisibility(TutorialId id, ITutorialLinearStep step)
        {
            if(id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_ATTACK_ZONE) {
                return true;
            }
            return null;
        }

        /// <summary>
        /// This getter, and the others here that have no condition, return null for every tutorial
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
        /// For the attack step the focus is the Attack button, the same step for which hints and
        /// progression report true and the arrow gets 180.
        /// </summary>
        public Transform GetFocusTransform(TutorialId id, ITutorialLinearStep step)
        {
            if(id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_ATTACK_ZONE) {
                return this.attackButtonTransform;
            }
            return null;
        }

        public SOLDERA.Map.Utils.ITileCoordQr GetFocusTileCoordinate(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public Vector3? GetFocusPosition(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public SOLDERA.Primitive.Size? GetFocusSize(TutorialId id, ITutorialLinearStep step)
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

        public float? GetArrowRotation(TutorialId id, ITutorialLinearStep step)
        {
            if(id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_ATTACK_ZONE) {
                return 180;
            }
            return null;
        }

        public string GetArrowText(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public bool? GetProgressionVisibility(TutorialId id, ITutorialLinearStep step)
        {
            if(id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_ATTACK_ZONE) {
                return true;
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
        /// This hook and the two after it have empty bodies, so tutorial load, step changes and
        /// completion change nothing in the bubble.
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
