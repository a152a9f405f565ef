/*
 * Shows one attack task row for a territory: the enemy army, non-zero reward currencies, influence
 * points and an attack button. SetTerritoryTask stores the territory and task, subscribes to the
 * task's started, completed and error events, and fills in the visuals. The attack button opens a
 * popup. Attacking runs the task with a purchase listener. Recruiting loads the troops scene and
 * records the task id, so the popup reopens when this task is set again. The task events drive the
 * map's fight animation: start sets the fight up, completion plays it and shows a result popup
 * that collects rewards, and an error skips it.
 */
using UnityEngine;


using SOLDERA.Utility;

namespace SOLDERA.Map
{
	public class BuildingTaskAttackItemUI : MonoBehaviour
	{
		private Transform root;

		private ITaskInstant task;
		private ITerritory territory;

		private Transform zombiesTransform;
		private UIArmy zombiesArmy;

		private Transform rewardsTransform;

		private Transform rewardsLabelTransform;

		private Transform attackButtonTransform;

		Map map;

        /// <summary>
        /// Passed to every task.Run call from this row; the reference is dropped in OnDestroy.
        /// </summary>
        private SOLDERA.HQ.Callbak.ActionPurchaseListener actionPurchaseListener = new SOLDERA.HQ.Callbak.ActionPurchaseListener();

        public void Awake()
		{
			root = this.gameObject.transform;


			zombiesTransform = this.root.FindChild ("Zombies");
			zombiesArmy = zombiesTransform.GetComponent<UIArmy> ();

			rewardsTransform = this.root.FindChild ("Rewards");

			rewardsLabelTransform = this.root.FindChild ("RewardsLabel");

			attackButtonTransform = this.root.FindChild ("AttackButton");


			// The static labels are localized once here, with English fallbacks.
			Com.NordeVo.Localization.ILocalizer localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>();

			rewardsLabelTransform.GetComponent< UILabel > ().text = localizer.GetLocalizedText ("LABEL_REWARDS_COLON", "Rewards:");
			attackButtonTransform.FindChild ("Title").GetComponent< UILabel > ().text = localizer.GetLocalizedText ("BUTTON_ATTACK", "ATTACK");



			// The map singleton is cached for the fight animation used by the task event handlers.
			map = Map.Instance;
		}

		public ITaskInstant GetTask()
		{
			return task;
		}

		public ITerritory GetTerritory()
		{
			return territory;
		}

		public void SetTerritoryTask(ITerritory territory, ITaskInstant task)
		{
			this.territory = territory;
			this.task = task;
			
			this.task.AddEventListener ("EVT_TASK_STARTED", OnTaskStarted);
			this.task.AddEventListener ("EVT_TASK_COMPLETED", OnTaskCompleted);
			this.task.AddEventListener ("EVT_TASK_ERROR", OnTaskError);


			// Quick hack for multi target directly on popup
			if (task.TaskId == BuildingTasksUI.OPEN_ATTACK_TASK_ID) {

				// The matching id was stored by OnTouchRecruit before it left for the troops
				// scene, so the popup opens as soon as the row is rebuilt with the same task.
				OnTouchAttackButton (null);
			}


			OnLoad ();
		}

		public void Start()
		{
		}

		private void OnLoad()
		{
			OnLoadRewards ();
			OnLoadZombies ();
		}
		
		public void OnLoadZombies()
		{
			zombiesArmy.LoadArmy (task.TaskArmy);
		}

		/// <summary>
		/// Each currency container is only ever hidden here, when its reward is missing or zero,
		/// and never reactivated or relabelled. A reward of 50 CC1 alone hides TC, CC2 and CC3.
		/// </summary>
		private void OnLoadRewards()
		{

			Transform trContainer = NGUIUtility.GetInstance ().Find (rewardsTransform, "TC");
			Transform c1Container = NGUIUtility.GetInstance ().Find (rewardsTransform, "CC1");
			Transform c2Container = NGUIUtility.GetInstance ().Find (rewardsTransform, "CC2");
			Transform c3Container = NGUIUtility.GetInstance ().Find (rewardsTransform, "CC3");

			Transform ipContainer = NGUIUtility.GetInstance ().Find (rewardsTransform, "IP");
			
			Shop.Transaction transaction = task.TaskRewards;
			
			// TC
			Shop.TransactionItem trCurrency = transaction.GetItem (Shop.CurrencyType.TROOP_CURRENCY);
			
			if(trCurrency == null || trCurrency.Value == 0) {
				trContainer.gameObject.SetActive (false);
			}
			
			// CC1
			Shop.TransactionItem c1Currency = transaction.GetItem (Shop.CurrencyType.CONSTRUCTION_CURRENCY_1);
			
			if(c1Currency == null || c1Currency.Value == 0) {
				c1Container.gameObject.SetActive (false);
			}
			
			// CC2
			Shop.TransactionItem c2Currency = transaction.GetItem (Shop.CurrencyType.CONSTRUCTION_CURRENCY_2);
			
			if(c2Currency == null || c2Currency.Value == 0) {
				c2Container.gameObject.SetActive (false);
			}
			
			// CC3
			Shop.TransactionItem c3Currency = transaction.GetItem (Shop.CurrencyType.CONSTRUCTION_CURRENCY_3);
			
			if(c3Currency == null || c3Currency.Value == 0) {
				c3Container.gameObject.SetActive (false);
			}
			
			// Influence Point
			int ip = task.InfluencePoints;
			
			// The influence container may be absent from the prefab, hence the null checks. A
			// non-zero value is written into its label; zero hides it.
			if(ipContainer != null && ip != 0) {
				
				UILabel ipLabel = ipContainer.GetComponentInChildren<UILabel>();
				
				if(ipLabel != null) {
					
					ipLabel.text = ip.ToString();
				}
				
			}
			else if (ipContainer != null) {
				
				ipContainer.gameObject.SetActive (false);
			}

		}

		/// <summary>
		/// The transform argument is unused. The popup's attack and recruit buttons call back into
		/// this row.
		/// </summary>
		public void OnTouchAttackButton(Transform transform)
		{

			SOLDERA.UI.PopupTaskAttack popup = SOLDERA.UI.PopupManager.GetInstance().CreatePopupTaskAttack(territory,task);
            		popup.OnAttack = OnTouchAttack;
			popup.OnRecruit = OnTouchRecruit;
		}

		/// <summary>
		/// Passes the territory to the next scene as data, then remembers this task so the attack
		/// popup reopens on return.
		/// </summary>
		public void OnTouchRecruit(SOLDERA.UI.Popup popup)
		{

			popup.Hide ();

			SceneManager.GetInstance().SetData(territory);


			// Quick hack to open multi target directly on popup
			BuildingTasksUI.OPEN_ATTACK_TASK_ID = task.TaskId;

			SceneManager.GetInstance().LoadScene (SceneType.SceneTypeTroops, false);
		}

		/// <summary>
		/// Results arrive through the task's started, completed or error events rather than from
		/// this call.
		/// </summary>
		public void OnTouchAttack(SOLDERA.UI.Popup popup)
		{
            task.Run(actionPurchaseListener);

            popup.Hide();
		}

		public void OnTaskStarted(Com.NordeVo.Core.Event.IEventDispatcher target)
		{
			map.fightAnimation.InitFight (territory, task);
		}
		
		/// <summary>
		/// Plays the fight with the task's fight data, then offers the result popup.
		/// </summary>
		public void OnTaskCompleted(Com.NordeVo.Core.Event.IEventDispatcher target)
		{

			map.fightAnimation.StartFight (task.Fight);

			SOLDERA.UI.PopupFightResult popupResult = SOLDERA.UI.PopupManager.GetInstance().CreatePopupFightResult(task);
			popupResult.OnCollect = OnTaskRewardCollect;
			popupResult.OnOk = OnTaskOk;
		}

		public void OnTaskRewardCollect(SOLDERA.UI.Popup popup)
		{
			task.Collect ();
		}

		/// <summary>
		/// OK collects as well, so dismissing the result popup still claims the rewards.
		/// </summary>
		public void OnTaskOk(SOLDERA.UI.Popup popup)
		{
			task.Collect ();
		}

		public void OnTaskError(Com.NordeVo.Core.Event.IEventDispatcher target)
		{
			map.fightAnimation.SkipFight ();
		}
		
		public void Update()
		{

		}
		
		public void OnGUI()
		{
		}

		/// <summary>
		/// Returns without work when no task has been assigned yet, for example if the row is
		/// disabled before SetTerritoryTask.
		/// </summary>
		public void OnRemoveListeners()
		{
			if (task == null) {
				return;
			}

			task.RemoveEventListener ("EVT_TASK_STARTED", OnTaskStarted);
			task.RemoveEventListener ("EVT_TASK_COMPLETED", OnTaskCompleted);
			task.RemoveEventListener ("EVT_TASK_ERROR", OnTaskError);
			
		}
		
		public void OnDisable()
		{
			OnRemoveListeners();
		}

		public void OnDestroy()
		{
            OnRemoveListeners ();

            this.actionPurchaseListener = null;
        }
	}
}
