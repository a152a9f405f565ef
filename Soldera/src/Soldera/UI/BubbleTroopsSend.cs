/*
 * Shows a bubble that offers to send troops against a territory's enemy, displaying only the
 * enemy's army. Awake caches named children, the enemy UIArmy, the troop logic provider and the
 * localizer. Load reads the territory, passes its enemy to the zone, nest or boss layout, and then
 * consults the tutorial panel. The Later, Send and More buttons forward to OnLater or OnSend, or
 * open an enemy info popup. Tutorial answers are given only for STEP_SEND_ARMY of TUT_LINEAR_MAIN.
 */
using System;

using UnityEngine;
using Troops;
using SOLDERA.Utility;
using Com.NordeVo.Calls.Dto;
using SOLDERA.Tutorial;
using SOLDERA.Map;
using Com.NordeVo.Localization;
using Com.NordeVo.Core;
using TutorialId = SOLDERA.Tutorial.TutorialId;
using EnemyType = Troops.EnemyType;

namespace SOLDERA.UI
{
    public class BubbleTroopsSend : BubbleBasic, TutorialPanelProvider
    {
		private Transform root;
		private Transform messageTransform;
		private Transform laterButtonTransform;
		private Transform sendButtonTransform;
		private Transform moreButtonTransform;

		private Transform zombiesTransform;
		/// <summary>
		/// This is the only army panel; the player's own troops are not shown in this bubble.
		/// </summary>
		private UIArmy zombieArmy;

		/// <summary>
		/// All three are set in Awake, so Awake must have run before Load. The layout methods use
		/// localizer, and onLoadBoss uses troopLogicProvider.
		/// </summary>
		private ITroopLogicProvider troopLogicProvider;
		private ILocalizer localizer;
		private Plugin plugin;

		/// <summary>
		/// Ignores the button and passes the bubble to OnLater when a listener is set.
		/// </summary>
		public void OnTouchLater (Transform button)
		{
			if (this.OnLater != null) {
				this.OnLater (this);
			}
		}

		/// <summary>
		/// GetData is cast to ITerritory without a type check, and the popup gets the territory's
		/// enemy. The More button is shown by the nest and boss layouts and hidden by the zone
		/// layout.
		/// </summary>
		public void OnTouchMore (Transform button)
		{
			ITerritory territory = (ITerritory)this.GetData ();
			IEnemy enemy = territory.Enemy;
			PopupEnemyInfo popup = PopupManager.GetInstance ().CreatePopupEnemyInfo (enemy);
			popup.OnOk = new PopupEnemyInfo.OkCallback (OnTouchEnemyInfoOk);
		}

		private void OnTouchEnemyInfoOk (Popup popup)
		{
			popup.Hide ();
		}

		/// <summary>
		/// Same forwarding as OnTouchLater, to OnSend.
		/// </summary>
		public void OnTouchSend (Transform button)
		{
			if (this.OnSend != null) {
				this.OnSend (this);
			}
		}

		/// <summary>
		/// Both callbacks receive the bubble itself and are cleared in OnDestroy.
		/// </summary>
		public delegate void LaterCallback (Bubble bubble);

		public LaterCallback OnLater;

		public delegate void SendCallback (Bubble bubble);

		public SendCallback OnSend;

        #region overriden
		override public void Awake ()
		{
			base.Awake ();

			this.plugin = Plugin.Instance;
			this.troopLogicProvider = plugin.GetGameActor<ITroopLogicProvider> ();
			this.localizer = plugin.GetGameActor<ILocalizer> ();

			this.root = gameObject.transform;
			// Children are found by name under root. Zombies is dereferenced at once, so Awake
			// fails if that child is missing.
			this.messageTransform = NGUIUtility.GetInstance ().Find (root, "Message");
			this.laterButtonTransform = NGUIUtility.GetInstance ().Find (root, "LaterButton");
			this.sendButtonTransform = NGUIUtility.GetInstance ().Find (root, "SendButton");
			this.moreButtonTransform = NGUIUtility.GetInstance ().Find (root, "MoreButton");

			this.zombiesTransform = NGUIUtility.GetInstance ().Find (root, "Zombies");
			// This may be null if Zombies has no UIArmy; the layout methods check for that before
			// loading an army.
			this.zombieArmy = this.zombiesTransform.GetComponent<UIArmy> ();
		}

		override public void Load ()
		{
			base.Load ();

			// On récupère les data
			ITerritory territory = (ITerritory)this.GetData ();
			// A null Enemy, or a type other than the three below, skips every layout and leaves
			// the previous texts and army in place.
			IEnemy enemy = territory.Enemy;

			if (enemy != null) {
				if (enemy.EnemyType == EnemyType.ZOMBIES) {
					this.onLoadZone (enemy);
				} else if (enemy.EnemyType == EnemyType.ZOMBIE_NEST) {
					this.onLoadNest (enemy);
				} else if (enemy.EnemyType == EnemyType.ZOMBIE_BOSS) {
					this.onLoadBoss (enemy);
				}
			}

			// Called after the layout is built; OnDestroy undoes it with RemoveProvider.
			TutorialPanel.Check (this);

			// This must follow the layout call, because onLoadZone activates Later. During
			// TUT_LINEAR_MAIN this step hides it again for every enemy type.
			if (TutorialPanel.IsTutorial (TutorialId.TUT_LINEAR_MAIN)) {
				this.laterButtonTransform.gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// The zone layout shows Later and hides More. Each localization key comes with an English
		/// default string.
		/// </summary>
		void onLoadZone (IEnemy enemy)
		{
			// On masque le bouton détails
			this.moreButtonTransform.gameObject.SetActive (false);
			this.laterButtonTransform.gameObject.SetActive (true);

			// On récupère le textes localisés
			string title = localizer.GetLocalizedText ("BUBBLE_TROOPS_SEND_TITLE", "ATTACK ZONE");
			this.SetTitle (title);

			this.laterButtonTransform.GetComponentInChildren<UILabel> ().text = localizer.GetLocalizedText ("BUTTON_LATER", "LATER");
			this.sendButtonTransform.GetComponentInChildren<UILabel> ().text = localizer.GetLocalizedText ("BUTTON_SEND_TROOPS", "SEND TROOPS");

			// On récupère les data
			string message = null;
			// These layout methods are private and called only from Load after its null check, so
			// this branch always runs there.
			if (enemy != null) {
				message = localizer.GetLocalizedText ("BUBBLE_TROOPS_SEND_DESCRIPTION", "Send troops to take down the zombies.");
				messageTransform.GetComponent<UILabel> ().text = message;
				// A missing UIArmy leaves the enemy panel as it was instead of throwing.
				if (this.zombieArmy != null) {
					this.zombieArmy.LoadArmy (enemy.Army);
				}
			}
		}

		/// <summary>
		/// The nest layout reverses the buttons: More is shown and Later hidden, so Later needs no
		/// label here.
		/// </summary>
		void onLoadNest (IEnemy enemy)
		{
			// On affiche le bouton détails
			this.moreButtonTransform.gameObject.SetActive (true);
			this.laterButtonTransform.gameObject.SetActive (false);

			// On récupère le textes localisés
			string title = localizer.GetLocalizedText ("BUBBLE_NEST_TROOPS_SEND_TITLE", "ATTACK NEST");
			this.SetTitle (title);

			this.moreButtonTransform.GetComponentInChildren<UILabel> ().text = localizer.GetLocalizedText ("BUTTON_DETAILS", "DETAILS");
			this.sendButtonTransform.GetComponentInChildren<UILabel> ().text = localizer.GetLocalizedText ("BUTTON_SEND_TROOPS", "SEND TROOPS");

			// On récupère les data
			string message = null;
			if (enemy != null) {
				message = localizer.GetLocalizedText ("BUBBLE_NEST_TROOPS_SEND_DESCRIPTION", "Reduce the nest attack range by attacking the nest before the end of the timer.");
				messageTransform.GetComponent<UILabel> ().text = message;
				if (this.zombieArmy != null) {
					this.zombieArmy.LoadArmy (enemy.Army);
				}
			}
		}

		/// <summary>
		/// The boss layout keeps the nest layout's button choice and swaps in boss texts.
		/// </summary>
		void onLoadBoss (IEnemy enemy)
		{
			// On affiche le bouton détails
			this.moreButtonTransform.gameObject.SetActive (true);
			this.laterButtonTransform.gameObject.SetActive (false);

			// On récupère le textes localisés
			string title = localizer.GetLocalizedText ("BUBBLE_BOSS_TROOPS_SEND_TITLE", "ATTACK BOSS");
			this.SetTitle (title);

			this.moreButtonTransform.GetComponentInChildren<UILabel> ().text = localizer.GetLocalizedText ("BUTTON_DETAILS", "DETAILS");
			this.sendButtonTransform.GetComponentInChildren<UILabel> ().text = localizer.GetLocalizedText ("BUTTON_SEND_TROOPS", "SEND TROOPS");

			// On récupère les data
			string message = null;
			if (enemy != null) {
				message = localizer.GetLocalizedText ("BUBBLE_BOSS_TROOPS_SEND_DESCRIPTION", "Kill the boss before the end of the timer !");
				messageTransform.GetComponent<UILabel> ().text = message;
				if (this.zombieArmy != null) {
					// Loads the boss definition, looked up by ZombieBossIndex, together with the
					// enemy army, instead of the plain LoadArmy used by the other two layouts.
					this.zombieArmy.LoadBossWithArmy (this.troopLogicProvider.GetBoss (enemy.ZombieBossIndex), enemy.Army);
				}
			}
		}

        /// <summary>
        /// Unregisters from TutorialPanel and drops both callbacks before base cleanup. Afterwards
        /// the tutorial panel no longer holds this bubble and the bubble no longer holds its
        /// listeners.
        /// </summary>
        public override void OnDestroy()
        {
            TutorialPanel.RemoveProvider(this);
            this.OnLater = null;
            this.OnSend = null;
            base.OnDestroy();
        }

        /// <summary>
        /// Returns true only for STEP_SEND_ARMY of TUT_LINEAR_MAIN. Because &amp;&amp;
        /// short-circuits, step is read only after id matches.
        /// </summary>
        public bool? GetHintsVisibility(TutorialId id, ITutorialLinearStep step)
        {
            if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_SEND_ARMY)
            {
                return true;
            }
            return null;
        }

        /// <summary>
        /// Getters here with no condition return null for every tutorial and step.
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
        /// During the send step the tutorial focuses the Send button, the step for which hints and
        /// progression also report true.
        /// </summary>
        public Transform GetFocusTransform(TutorialId id, ITutorialLinearStep step)
        {
            if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_SEND_ARMY)
            {
                return this.sendButtonTransform;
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

        /// <summary>
        /// Returns 180 for the send step and null otherwise.
        /// </summary>
        public float? GetArrowRotation(TutorialId id, ITutorialLinearStep step)
        {
            if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_SEND_ARMY)
            {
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
            if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_SEND_ARMY)
            {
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
        /// The three lifecycle hooks are all empty, so tutorial events change nothing in this
        /// bubble.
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
