/*
 * Drives the attack panel, which shows the troops chosen for a territory attack beside the enemy
 * they will face, and sends or cancels that choice. Node lookups and button labels are set once
 * the plugin is ready. OnActive then binds the territory troop configurator, listens for its
 * total-property event and fills both sides at once. Each event refreshes the troop side, the
 * vehicle and the send-button lock, while the enemy side is filled only on activation. Sending
 * shows a busy popup and hands this object to the configurator, which reports back through
 * OnTroopConfigurationConfirmResult; OnDeactivate and OnDestroy unhook the listener and drop the
 * configurator.
 */
using System;

using UnityEngine;
using Com.NordeVo.Core;
using Troops;
using SOLDERA.UI;
using SOLDERA.Timer;
using SOLDERA.Tutorial;
using Com.NordeVo.Calls.Dto;
using SOLDERA.Utility;
using HQ;
using Fight;
using Com.NordeVo.Core.Event;
using SOLDERA.Sound;
using Com.NordeVo.Localization;
using TutorialId = SOLDERA.Tutorial.TutorialId;
using EnemyType = Troops.EnemyType;

public class TroopsAttackUI :  CorePluginScript, ITroopConfigurationListener
{
	/// <summary>
	/// Transform of this component's own GameObject, cached in Awake; every child lookup and both
	/// active checks start from it.
	/// </summary>
	private Transform root;
	private Transform troopsProperties;
	private Transform zombiesProperties;
	private Transform zombies;
	private Transform sendTime;
	private Transform vehicleTransform;
	private UILabel vehicleMessage;
	private Transform cancelButtonTransform;
	private Transform sendButtonTransform;
	private UIColorState sendButtonColorState;
	
	/// <summary>
	/// UIArmy on the Zombies child, into which OnZombieProperty loads the enemy army or the boss
	/// with its army. A local of the same name in that method holds the data army, so the method
	/// writes this field through this.
	/// </summary>
	private UIArmy zombieArmy;
	
	/// <summary>
	/// Bound in OnActive and set back to null in OnDeactivate; while it is null the send, cancel
	/// and refresh handlers return at once.
	/// </summary>
	private ITroopConfigurationManager troopConfigurationManager;
	
	/// <summary>
	/// Shown while a confirmation is pending and destroyed when the confirm result arrives.
	/// </summary>
	private PopupBusy popupBusy;
	
	/// <summary>
	/// Backing fields for the lazy properties below: each is fetched on first read and then kept,
	/// and a null result is fetched again on the next read.
	/// </summary>
	private Plugin __plugin;
	private ILocalizer __localizer;
	private ITroopLogicProvider __troopLogicProvider;
	private IDateProvider __dates;
	
	/// <summary>
	/// Hides the inherited _plugin and reads the Plugin.Instance singleton instead.
	/// </summary>
	private new Plugin _plugin { 
		get {
			if(null != __plugin){
				return __plugin;
			}
			return __plugin = Plugin.Instance;
		} 
	}
	ILocalizer _localizer{
		get{
			if(null != __localizer){
				return __localizer;
			}
			return __localizer = _plugin.GetGameActor<ILocalizer>();
		}
	}
	ITroopLogicProvider _troopLogicProvider{
		get{
			if(null != __troopLogicProvider){
				return __troopLogicProvider;
			}
			return  __troopLogicProvider = _plugin.GetGameActor<ITroopLogicProvider>();
		}
	}
	IDateProvider _dates {
		get {
			if (null != __dates) {
				return __dates;
			}
			return __dates = _plugin.GetGameActor<IDateProvider>();
		}
	}

	public override void Awake ()
	{
		base.Awake();
		
		root = base.gameObject.transform;
	}
	
	// Use this for initialization
	public override void Start ()
	{
		base.Start();
	}
	
	/// <summary>
	/// Runs once the plugin is ready, so the localizer can be reached. The child names must match
	/// the prefab, because FindChild returns null for a missing name and the next call on that
	/// result throws.
	/// </summary>
	protected override void _onPluginReady(){
		base._onPluginReady();
		
		troopsProperties = root.FindChild("TroopsProperties");
		zombiesProperties = root.FindChild("ZombiesProperties");
		
		zombies = root.FindChild("Zombies");
		zombieArmy = zombies.GetComponent<UIArmy>();
		
		// The remaining-time label sits under the send button.
		sendTime = root.FindChild("SendButton").FindChild("Time");
		
		vehicleTransform = root.FindChild("Vehicle");
		vehicleMessage = vehicleTransform.GetComponentInChildren<UILabel>();
		
		cancelButtonTransform = root.FindChild("CancelButton");
		
		sendButtonTransform = root.FindChild("SendButton");
		
		sendButtonColorState = sendButtonTransform.GetComponent<UIColorState>();
		
		cancelButtonTransform.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("BUTTON_CANCEL", "CANCEL");
		sendButtonTransform.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("BUTTON_SEND_TROOPS", "SEND TROOPS");
	}

	
	public void OnActive () {
		// Before the plugin is ready the child fields are still unset, so activation is skipped
		// and no listener is added.
		if (!Plugin.Instance.IsReady) {
			return;
		}
		cancelButtonTransform.gameObject.SetActive(true);
		NGUITools.BringForward(cancelButtonTransform.gameObject);
		
		sendButtonTransform.gameObject.SetActive(true);
		NGUITools.BringForward(sendButtonTransform.gameObject);
		
		troopConfigurationManager = _troopLogicProvider.TerritoryConfigurator;
		// Added on every activation and removed in OnDeactivate, so activations and deactivations
		// have to stay paired.
		troopConfigurationManager.AddEventListener("EVT_TROOP_CONF_TOTAL_PROP_CHANGED", new EventListenerWithTarget(OnTroopPropertyChanged));
		
		// Fills both sides now instead of waiting for the first event; the enemy side is filled
		// only here.
		OnTroopPropertyChanged(null);
		OnZombieProperty();
	}
	
	public Transform GetCancelButton ()
	{
		return cancelButtonTransform;
	}
	
	public Transform GetSendButton ()
	{
		return sendButtonTransform;
	}
	
	public UIColorState GetSendButtonColorState ()
	{
		return sendButtonColorState;
	}
	
	public void Update()
	{
		// Escape acts as the cancel button and does nothing until OnActive has bound a
		// configurator.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			OnTouchCancel(null);
		}
	}
	
	private void OnUpdateVehicle ()
	{
		IVehicleOwned vehicle = troopConfigurationManager.TransportVehicle;
		
		if (vehicle != null) 
		{
			// Level is the fallback when no active level exists, and the sprite line below reads
			// the chosen level.
			IVehicleLevel vehicleLevelData = (IVehicleLevel)vehicle.Level;
			
			if (vehicle.ActiveLevel != null) {
				vehicleLevelData = vehicle.ActiveLevel;
			}
			
			vehicleTransform.GetComponent<UISprite>().spriteName = vehicleLevelData.Description.Asset.Id;
			
			// The message carries the level name; with no vehicle it is hidden and the sprite
			// keeps whatever it showed before.
			vehicleMessage.gameObject.SetActive(true);
			String levelName = vehicleLevelData.LevelName;
			vehicleMessage.text = _localizer.GetLocalizedText("TROOPS_ATTACK_VEHICLE_MESSAGE", new string[]{levelName}, "LEVEL {0}");
		}
		else 
		{
			vehicleMessage.gameObject.SetActive(false);
		}
	}
	
	private void OnTroopPropertyChanged (IEventDispatcher eventDispatcher)
	{
		// An inactive panel is not refreshed; the next OnActive refreshes it.
		if (!root.gameObject.activeSelf) {
			return;
		}
		
		if(troopConfigurationManager == null)
		{		
			return;
		}
		
		OnUpdateVehicle();
		
		Transform troopProperties = troopsProperties.FindChild("Count");
		// Shows the selected total over the cap, e.g. 8 and /20.
		troopProperties.FindChild("Amount").GetComponent<UILabel>().text = troopConfigurationManager.TotalTerritoryTroopsCount.NewValue.ToString();
		troopProperties.FindChild("MaxTroop").GetComponent<UILabel>().text = "/"+ troopConfigurationManager.TroopsMaxCount;
		
		Transform attackProperties = troopsProperties.FindChild("Attack");
		ITroopConfigPropComparator attackComparator = troopConfigurationManager.AverageTerritoryAttack;
		UIEvolveValues attackEvolveValue = attackProperties.GetComponent<UIEvolveValues>();
		// The configurator gives each average as a new value plus its change, so the earlier value
		// is rebuilt as NewValue - Diff: new 12 with diff 3 shows 9 evolving to 12.
		attackEvolveValue.SetOldValue(attackComparator.NewValue - attackComparator.Diff);
		attackEvolveValue.SetValue(attackComparator.NewValue);
		
		Transform defenseProperties = troopsProperties.FindChild("Defense");
		ITroopConfigPropComparator defenseComparator = troopConfigurationManager.AverageTerritoryDefense;
		UIEvolveValues defenseEvolveValue = defenseProperties.GetComponent<UIEvolveValues>();
		defenseEvolveValue.SetOldValue(defenseComparator.NewValue - defenseComparator.Diff);
		defenseEvolveValue.SetValue(defenseComparator.NewValue);
		
		Transform speedProperties = troopsProperties.FindChild("Speed");
		ITroopConfigPropComparator speedComparator = troopConfigurationManager.AverageTerritorySpeed;
		UIEvolveValues speedEvolveValue = speedProperties.GetComponent<UIEvolveValues>();
		speedEvolveValue.SetOldValue(speedComparator.NewValue - speedComparator.Diff);
		speedEvolveValue.SetValue(speedComparator.NewValue);
		
		// Without a territory the time label keeps its last text.
		if (troopConfigurationManager.Territory != null) 
		{
			int remainingTimeInSeconds = troopConfigurationManager.Territory.RemainingTimeInSeconds;
			TimeSpan remainingTime = DateUtils.GetSecondsToTimeSpan(remainingTimeInSeconds);
			sendTime.GetComponentInChildren<UILabel>().text = _dates.GetTimeSpanToLocalizedString(remainingTime);
		}
		
		// During the linear main tutorial the send button's state is left as it was set elsewhere.
		// Otherwise a selection of zero or fewer troops locks the button.
		if (!TutorialPanel.IsTutorial(TutorialId.TUT_LINEAR_MAIN))
		{
			if (troopConfigurationManager.TotalTerritoryTroopsCount.NewValue <= 0) 
			{
				sendButtonColorState.SetState(UIColorState.State.Lock);
			}
			else
			{
				sendButtonColorState.SetState(UIColorState.State.Unlock);
			}
		}
	}
	
	private void OnZombieProperty ()
	{
		if (!root.gameObject.activeSelf) {
			return;
		}
		
		if(troopConfigurationManager == null)
		{		
			return;
		}
		// With no territory or no enemy, nothing on the enemy side is updated, so earlier values
		// stay.
		if (troopConfigurationManager.Territory == null || troopConfigurationManager.Territory.Enemy == null) {
			return;
		}
		
		ITroopArmy zombieArmy = troopConfigurationManager.Territory.Enemy.Army;
		FightingAbilities zombieAbilities;
		IEnemy enemy = troopConfigurationManager.Territory.Enemy;
		
		int soldierCount;
		
		// A boss counts as one soldier on top of its army, e.g. 4 escorts show 5, and its own
		// abilities replace the army totals.
		if (enemy.EnemyType == EnemyType.ZOMBIE_BOSS) {
			IZombieBossData boss = troopConfigurationManager.GetBoss(enemy.ZombieBossIndex);
			zombieAbilities = boss.Abilities;
			soldierCount = 1 + enemy.Army.TotalSoldiers;
			this.zombieArmy.LoadBossWithArmy(boss, zombieArmy);
		}
		else {
			zombieAbilities = enemy.Army.TotalAbilities;
			soldierCount = enemy.Army.TotalSoldiers;
			this.zombieArmy.LoadArmy(zombieArmy);
		}
		
		if (zombieArmy != null) {
			Transform zombies = zombiesProperties.FindChild("Count");
			UILabel zombiesCount = zombies.GetComponentInChildren<UILabel>();
			
			zombiesCount.text = soldierCount.ToString();
			
			Transform attackProperties = zombiesProperties.FindChild("Attack");
			UIEvolveValues attackEvolveValues = attackProperties.GetComponent<UIEvolveValues>();
			int attackValue = zombieAbilities.Attack;
			// Army abilities are totals, so they are divided by the army size to give a per-soldier
			// figure; a boss's own abilities are shown as they are. With 0 soldiers the raw total is
			// kept so there is no division by zero. The
			// division is on integers, so 10 attack over 3 soldiers shows 3.
			if (enemy.EnemyType != EnemyType.ZOMBIE_BOSS && zombieArmy.TotalSoldiers > 0) {
				attackValue = attackValue / zombieArmy.TotalSoldiers;
			}
			// Old and new are set to the same value, so the enemy figures show no change.
			attackEvolveValues.SetOldValue(attackValue);
			attackEvolveValues.SetValue(attackValue);
			
			Transform defenseProperties = zombiesProperties.FindChild("Defense");
			UIEvolveValues defenseEvolveValues = defenseProperties.GetComponent<UIEvolveValues>();
			int defenseValue = zombieAbilities.Defense;
			if (enemy.EnemyType != EnemyType.ZOMBIE_BOSS && zombieArmy.TotalSoldiers > 0) {
				defenseValue = defenseValue / zombieArmy.TotalSoldiers;
			}
			defenseEvolveValues.SetOldValue(defenseValue);
			defenseEvolveValues.SetValue(defenseValue);
			
			Transform speedProperties = zombiesProperties.FindChild("Speed");
			UIEvolveValues speedEvolveValues = speedProperties.GetComponent<UIEvolveValues>();
			int speedValue = zombieAbilities.Speed;
			if (enemy.EnemyType != EnemyType.ZOMBIE_BOSS && zombieArmy.TotalSoldiers > 0) {
				speedValue = speedValue / zombieArmy.TotalSoldiers;
			}
			speedEvolveValues.SetOldValue(speedValue);
			speedEvolveValues.SetValue(speedValue);
		}
	}
	
	/// <summary>
	/// A locked send button blocks the request here, not only visually. The busy popup stays up
	/// until the configurator calls OnTroopConfigurationConfirmResult on this object.
	/// </summary>
	public void OnTouchSend (Transform transform)
	{
		if (this.troopConfigurationManager == null)
			return;
		if (this.sendButtonColorState.GetState() == UIColorState.State.Lock) {
			return;
		}
		
		this.popupBusy = PopupManager.GetInstance().CreatePopupBusy();
		this.troopConfigurationManager.ConfirmConfiguration(this);
	}
	
	/// <summary>
	/// Closes the busy popup on every result. Success plays the vehicle sound, an unreachable
	/// server offers a retry, a user cancel shows nothing, and any other result shows a generic
	/// error message.
	/// </summary>
	public void OnTroopConfigurationConfirmResult (TroopConfigurationConfirmResult result, CallError error = null)
	{
		if (this.popupBusy != null) {
			GameObject.Destroy(this.popupBusy.gameObject);
		}
		
		if (result == TroopConfigurationConfirmResult.SUCCESS) {
			SoundFxManager.Instance.PlaySound(SoundIds.ANIM_MOVE_VEHICLE_ATTACK);
		}
		else if (result == TroopConfigurationConfirmResult.ERROR_CANT_REACH_SERVER) {
			string title = _localizer.GetLocalizedText("TITLE_SORRY", "Sorry");
			string desc = _localizer.GetLocalizedText("MESSAGE_CANT_REACH_SERVER", "Can't reach server. Retry?");
			string textNo = _localizer.GetLocalizedText("BUTTON_NO", "NO");
			string textYes = _localizer.GetLocalizedText("BUTTON_YES", "YES");

			PopupQuestion popupQuestion = PopupManager.GetInstance().CreatePopupQuestion(title, desc, textNo, textYes);
			popupQuestion.OnNo = this.OnTouchRetryNo;
			popupQuestion.OnYes = this.OnTouchRetryYes;
		}
		else if (result != TroopConfigurationConfirmResult.ERROR_USER_CANCELLED) {
			string title = _localizer.GetLocalizedText("TITLE_SORRY", "Sorry");
			string desc = _localizer.GetLocalizedText("ERROR_OCCURED", "Error occured.");
			PopupManager.GetInstance().CreatePopupMessage(title, desc);
		}
	}
	
	private void OnTouchRetryNo (Popup popup)
	{
		popup.Hide();
	}
	
	/// <summary>
	/// The retry goes through OnTouchSend again, so the null and lock checks run anew and a new
	/// busy popup appears.
	/// </summary>
	private void OnTouchRetryYes (Popup popup)
	{
		popup.Hide();
		OnTouchSend(null);
	}
	
	/// <summary>
	/// Member of the listener interface; this panel does not use recruit results.
	/// </summary>
	public void OnTroopRecruitResult (ITroopConfigSlot slot, TroopConfigurationRecruitResult result)
	{

	}
	
	public void OnTouchCancel (Transform transform)
	{
		if (this.troopConfigurationManager == null)
			return;
		
		this.troopConfigurationManager.CancelConfiguration();
	}
	
	public void OnPause ()
	{

	}
	
	public void OnDeactivate ()
	{
		// A second call finds the configurator null and skips this block.
		if (this.troopConfigurationManager != null) {
			//call remove listener -- cannot bind multiple time same listener
			this.troopConfigurationManager.RemoveEventListener("EVT_TROOP_CONF_TOTAL_PROP_CHANGED", new EventListenerWithTarget(OnTroopPropertyChanged));
			this.troopConfigurationManager = null;
		}
	}

	public override void OnDestroy ()
	{
		// Unhooks the listener even when the panel is destroyed while still active.
		this.OnDeactivate();
		base.OnDestroy();
	}	
}
