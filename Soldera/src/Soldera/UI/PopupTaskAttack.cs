/*
 * Shows the territory's army beside a task's army and passes the player's choice of Recruit or
 * Attack back through callbacks. Awake caches the plugin, the labelled children and the two UIArmy
 * components. Load reads a territory and a task from the data array, fills the texts and gives
 * each army to its panel. OnDestroy clears both callbacks before the base cleanup.
 */
using SOLDERA.Utility;
using UnityEngine;

namespace SOLDERA.UI
{
	public class PopupTaskAttack : PopupMessage
	{
		// Attributs 
		private Transform root;

		private Transform messageTransform;

		private Transform recruitButtonTransform;
		private Transform attackButtonTransform;

		private Transform troopsTransform;
		private UIArmy troopsArmy;

		private Transform zombiesTransform;
		private UIArmy zombiesArmy;

		// Callback
		public delegate void RecruitCallback (Popup popup);
		public delegate void AttackCallback (Popup popup);

		public RecruitCallback OnRecruit;
		public AttackCallback OnAttack;

		// Instance
		private Com.NordeVo.Core.Plugin plugin;
		private SOLDERA.Map.ITerritory territory;
		private SOLDERA.Map.ITaskInstant task;
		
		// Implementation

		public PopupTaskAttack () : base()
		{	
		}

		public override void Awake()
		{
			base.Awake();
			
			plugin = Com.NordeVo.Core.Plugin.Instance;

			root = gameObject.transform;

			messageTransform = NGUIUtility.GetInstance().Find (root, "Message");

			recruitButtonTransform = NGUIUtility.GetInstance().Find (root, "RecruitButton");
			attackButtonTransform = NGUIUtility.GetInstance().Find (root, "AttackButton");

			troopsTransform = NGUIUtility.GetInstance().Find (root, "Troops");
			troopsArmy = troopsTransform.GetComponent<UIArmy>();

			zombiesTransform = NGUIUtility.GetInstance().Find (root, "Zombies");
			zombiesArmy = zombiesTransform.GetComponent<UIArmy>();
		}
		
		public override void Load ()
		{
			base.Load ();

			// There is no null check: GetData must be an object array with an ITerritory at index
			// 0 and an ITaskInstant at index 1, or the cast, the indexing or the later property
			// reads throw.
			object[] datas = (object[])GetData();

			territory = (SOLDERA.Map.ITerritory)datas[0];
			task = (SOLDERA.Map.ITaskInstant)datas[1];

			Com.NordeVo.Localization.ILocalizer localizer = plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer>();

			string title = localizer.GetLocalizedText("POPUP_TASK_ATTACK_TITLE", "EXTERMINATION");
			
			SetTitle (title);
			
			messageTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("POPUP_TASK_ATTACK_DESCRIPTION", "Yours troops are ready to secure the zone!");

			recruitButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_RECRUIT", "RECRUIT");
			attackButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_ATTACK", "ATTACK");
			
			// territory.Army fills the Troops panel and task.TaskArmy fills the Zombies panel;
			// both UIArmy references come from Awake, so the Troops and Zombies children must each
			// carry that component.
			troopsArmy.LoadArmy (territory.Army);
			zombiesArmy.LoadArmy (task.TaskArmy);
		}

		/// <summary>
		/// Both handlers ignore the touched button and pass the popup itself; with no subscriber
		/// the touch does nothing.
		/// </summary>
		public void OnTouchRecruit (Transform button)
		{
			if ( OnRecruit != null )
				OnRecruit (this);
		}

		public void OnTouchAttack (Transform button)
		{
			if ( OnAttack != null )
				OnAttack (this);
		}

		public override void OnDestroy()
		{
			OnRecruit = null;
			OnAttack = null;

			base.OnDestroy();
		}
	}
}
