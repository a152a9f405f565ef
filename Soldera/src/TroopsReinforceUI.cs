/*
 * Drives the reinforce panel for an owned territory: its building, the troop totals and currency
 * production that the current troop choice gives, and a countdown to the next zombie night attack.
 * Child nodes and the attack providers are looked up once the plugin is ready. OnActive binds the
 * territory configurator, draws the building, subscribes to troop and night-attack events and
 * fills every figure. The night-attack handlers choose between an imminent label, a dash and a
 * per-second countdown. Confirming hands this object to the configurator, whose result callback
 * closes the busy popup, and OnDeactivate removes the listeners added by OnActive and the
 * countdown.
 */
using System;

using UnityEngine;
using Troops;
using SOLDERA.UI;
using SOLDERA.Sound;
using Com.NordeVo.Core;
using SOLDERA.Timer;
using SOLDERA.Tutorial;
using Com.NordeVo.Calls.Dto;
using SOLDERA.Map;
using SOLDERA.Utility;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using ZombieAttacks;
using TutorialId = SOLDERA.Tutorial.TutorialId;

public class TroopsReinforceUI :  CorePluginScript, ITroopConfigurationListener
{
	/// <summary>
	/// Own transform, cached in Awake; the child lookups and the active check start here.
	/// </summary>
	private Transform root;
	
	private Transform properties;
	private Transform currencies;
	private Transform nextAttackTime;
	
	private Transform buildingTransform;
	private UISprite buildingSprite;
	private UILabel buildingMessage;
	private Transform cancelButtonTransform;
	private Transform confirmButtonTransform;
	private Transform nextAttackTransform;
	
	/// <summary>
	/// Lock or Unlock tint of the building icon, chosen by whether the building is activated.
	/// </summary>
	private UIColorState buildingColorState;
	private UIColorState confirmButtonColorState;
	private UILabel nextAttackLabel;
	
	private PopupBusy popupBusy;
	
	/// <summary>
	/// Set in OnActive only when the territory has a building; otherwise the previous value is
	/// kept.
	/// </summary>
	private IBuildingOwned buildingOwned;
	
	private ITroopConfigurationManager troopConfigurationManager;
	
	/// <summary>
	/// Taken from the global zombie attack manager once the plugin is ready. Its warning flag, like
	/// the night provider's imminent flag, switches the label to imminent.
	/// </summary>
	private IZombieAttackAggregator  zombieAttackProvider;
	/// <summary>
	/// Source of the next-attack countdown and flags; when it is null, OnActive adds no night
	/// listeners and the label is left untouched.
	/// </summary>
	private IZombieNightProvider zombieNightProvider; 
	
	/// <summary>
	/// Lazy backing fields: each is fetched on first read and then kept, and a null result is
	/// fetched again on the next read.
	/// </summary>
	private Plugin __plugin;
	private ILocalizer __localizer;
	private ITroopLogicProvider __troopLogicProvider;
	private IDateProvider __dates;
	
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
	IDateProvider _dates{
		get{
			if(null != __dates){
				return __dates;
			}
			return  __dates = _plugin.GetGameActor<IDateProvider>();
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
	/// Runs once the plugin is ready. The child names must match the prefab, because a missing name
	/// leaves a null that the next call dereferences.
	/// </summary>
	protected override void _onPluginReady(){
		base._onPluginReady();
		properties = root.FindChild("Properties");
		currencies = root.FindChild("Currencies");
		nextAttackTransform = root.FindChild("NextAttack");
		nextAttackTime = nextAttackTransform.FindChild("Time");
		nextAttackLabel = nextAttackTime.GetComponentInChildren<UILabel>();
		buildingTransform = root.FindChild("Building");
		buildingSprite = buildingTransform.GetComponent<UISprite>();
		buildingMessage = buildingTransform.GetComponentInChildren<UILabel>();
		cancelButtonTransform = root.FindChild("CancelButton");
		confirmButtonTransform = root.FindChild("ConfirmButton");
		
		buildingColorState = buildingTransform.GetComponent<UIColorState>();
		confirmButtonColorState = confirmButtonTransform.GetComponent<UIColorState>();
		
		cancelButtonTransform.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("BUTTON_CANCEL", "CANCEL");
		confirmButtonTransform.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("BUTTON_CONFIRM", "CONFIRM");
		
		nextAttackTransform.FindChild("Title").GetComponent<UILabel>().text = _localizer.GetLocalizedText("LABEL_NEXT_ATTACK", "NEXT ZOMBIE NIGHT ATTACK");
		
		zombieAttackProvider = Plugin.Instance.GetGameActor<IZombieAttackGlobalManager>();
		zombieNightProvider = zombieAttackProvider.NightAttackProvider;
	}
	
	/// <summary>
	/// Label precedence: imminent or warning mode comes first, then a dash when no next attack
	/// exists, then a live countdown drives the label. If none of these apply, the label keeps its
	/// text.
	/// </summary>
	private void onImminentAttackModeChanged()
	{
		if(zombieNightProvider == null || zombieAttackProvider == null || _localizer == null)
		{
			return;
		}
		
		if(null == nextAttackLabel)
		{
			return;
		}
		
		
		if(zombieNightProvider.IsInImminentAttackMode || zombieAttackProvider.IsInWarningMode)
		{
			nextAttackLabel.text = _localizer.GetLocalizedText("LABEL_IMMINENT", "IMMINENT");
		}
		else if(!zombieNightProvider.HasNextNightAttack){
			SetNoNextAttack();
		}
		else if(zombieNightProvider.ZombieNightAttackCountdown != null 
		        && 
		        !zombieNightProvider.IsInImminentAttackMode)
		{
			setZombieAttackCountdown(zombieNightProvider.ZombieNightAttackCountdown);
		}
	}
	
	/// <summary>
	/// Handles both the has-next-attack change and the countdown-ready event. It is reached only
	/// from listeners on zombieNightProvider or from OnActive after its null check, so the provider
	/// is set. A missing countdown or imminent mode falls through to onImminentAttackModeChanged.
	/// </summary>
	private void onZombieAttackCountownReady()
	{
		if(!zombieNightProvider.HasNextNightAttack){
			SetNoNextAttack();
			return;
		}
		
		if(zombieNightProvider.ZombieNightAttackCountdown != null && !zombieNightProvider.IsInImminentAttackMode)
		{
			setZombieAttackCountdown(zombieNightProvider.ZombieNightAttackCountdown);
		}
		else  {
			onImminentAttackModeChanged();
		}
	}
	
		
	/// <summary>
	/// A dash marks that no night attack is scheduled.
	/// </summary>
	private void SetNoNextAttack(){
		nextAttackLabel.text = "-";
	}
	
	public void Update()
	{
		// Escape acts as the cancel button and does nothing until OnActive binds a configurator.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			OnTouchCancel(null);
		}
	}
	
	public void OnActive ()
	{
		// Before the plugin is ready the child fields are unset, so activation is skipped and no
		// listener is added.
		if (!Plugin.Instance.IsReady) {
			return;
		}
		cancelButtonTransform.gameObject.SetActive(true);
		NGUITools.BringForward(cancelButtonTransform.gameObject);
		
		confirmButtonTransform.gameObject.SetActive(true);
		NGUITools.BringForward(confirmButtonTransform.gameObject);
		
		troopConfigurationManager = _troopLogicProvider.TerritoryConfigurator;
		
		// Hidden by default; only an inactive building shows the reactivate message.
		buildingMessage.gameObject.SetActive(false);
		
		// An owned building is drawn from the territory atlas by its asset id, tinted Unlock when
		// activated and Lock otherwise. Without a building, a skull icon from the UI atlas is
		// shown.
		if (troopConfigurationManager.Territory.BuildingOwned != null) {
			buildingOwned = troopConfigurationManager.Territory.BuildingOwned;
			buildingSprite.atlas = NGUIUtility.GetInstance().GetAtlas("AtlasTerritory");
			buildingSprite.spriteName = buildingOwned.Description.Asset.Id;
			NGUITools.BringForward(buildingSprite.gameObject);
			
			if (buildingOwned.IsActivated) {
				buildingColorState.SetState(UIColorState.State.Unlock);
			}
			else {
				buildingColorState.SetState(UIColorState.State.Lock);
				buildingMessage.gameObject.SetActive(true);
				buildingMessage.text = _localizer.GetLocalizedText("TROOPS_REINFORCEMENT_REACTIVATE_MESSAGE", "RECRUIT TROOPS TO REACTIVATE");
				NGUITools.BringForward(buildingMessage.gameObject);
			}
		}
		else {
			buildingSprite.atlas = NGUIUtility.GetInstance().GetAtlas("AtlasUI");
			buildingSprite.spriteName = ZZConstants.ICON_SKULL;
		}

		
		// Paired with the removal in OnDeactivate, so each activation needs a matching
		// deactivation.
		troopConfigurationManager.AddEventListener("EVT_TROOP_CONF_TOTAL_PROP_CHANGED", new EventListenerWithTarget(OnPropertyChanged));
		
		if(zombieNightProvider != null)
		{
			zombieNightProvider.AddEventListener("EVT_ZOMBIE_ATTACK_IS_IN_IMMINENT_ATTACK_CHANGED", new EventListener(onImminentAttackModeChanged));
			zombieNightProvider.AddEventListener("EVT_ZOMBIE_ATTACK_HAS_NEXT_ATTACK_CHANGED", new EventListener(onZombieAttackCountownReady));
			zombieNightProvider.AddEventListener("EVT_ZOMBIE_ATTACK_ATTACK_COUNTDOWN_READY", new EventListener(onZombieAttackCountownReady));

			// Sets the attack label now instead of waiting for the first event.
			this.onZombieAttackCountownReady();
	    }
		
		// Fills every troop and currency figure now; later changes arrive through the event.
		OnPropertyChanged(null);
	}

	public Transform GetCancelButton ()
	{
		return cancelButtonTransform;
	}
	
	public Transform GetConfirmButton ()
	{
		return confirmButtonTransform;
	}
	
	public UIColorState GetConfirmButtonColorState ()
	{
		return confirmButtonColorState;
	}
	
	private void OnPropertyChanged (IEventDispatcher eventDispatcher)
	{
		// An inactive panel is skipped; the next OnActive refreshes it.
		if (!root.gameObject.activeSelf) {
			return;
		}
		Transform troopProperties = properties.FindChild("Count");
		troopProperties.FindChild("Amount").GetComponent<UILabel>().text = troopConfigurationManager.TotalTerritoryTroopsCount.NewValue.ToString();
		troopProperties.FindChild("MaxTroop").GetComponent<UILabel>().text = "/"+ troopConfigurationManager.TroopsMaxCount;
		
		Transform attackProperties = properties.FindChild("Attack");
		ITroopConfigPropComparator attackComparator = troopConfigurationManager.AverageTerritoryAttack;
		UIEvolveValues attackEvolveValue = attackProperties.GetComponent<UIEvolveValues>();
		// Each comparator gives the new value and its change, so the old value is NewValue - Diff:
		// new 50 with diff -10 shows 60 falling to 50.
		attackEvolveValue.SetOldValue(attackComparator.NewValue - attackComparator.Diff);
		attackEvolveValue.SetValue(attackComparator.NewValue);
		
		Transform defenseProperties = properties.FindChild("Defense");
		ITroopConfigPropComparator defenseComparator = troopConfigurationManager.AverageTerritoryDefense;
		UIEvolveValues defenseEvolveValue = defenseProperties.GetComponent<UIEvolveValues>();
		defenseEvolveValue.SetOldValue(defenseComparator.NewValue - defenseComparator.Diff);
		defenseEvolveValue.SetValue(defenseComparator.NewValue);
		
		Transform speedProperties = properties.FindChild("Speed");
		ITroopConfigPropComparator speedComparator = troopConfigurationManager.AverageTerritorySpeed;
		UIEvolveValues speedEvolveValue = speedProperties.GetComponent<UIEvolveValues>();
		speedEvolveValue.SetOldValue(speedComparator.NewValue - speedComparator.Diff);
		speedEvolveValue.SetValue(speedComparator.NewValue);
		
		// The four production totals use the same old-to-new pattern as the averages above.
		Transform tcProperties = currencies.FindChild("TC");
		ITroopConfigPropComparator tcComparator = troopConfigurationManager.TotalTerritoryProductionTC;
		UIEvolveValues tcEvolveValue = tcProperties.GetComponent<UIEvolveValues>();
		tcEvolveValue.SetOldValue(tcComparator.NewValue - tcComparator.Diff);
		tcEvolveValue.SetValue(tcComparator.NewValue);
		
		Transform cc1Properties = currencies.FindChild("CC1");
		ITroopConfigPropComparator cc1Comparator = troopConfigurationManager.TotalTerritoryProductionCC1;
		UIEvolveValues cc1EvolveValue = cc1Properties.GetComponent<UIEvolveValues>();
		cc1EvolveValue.SetOldValue(cc1Comparator.NewValue - cc1Comparator.Diff);
		cc1EvolveValue.SetValue(cc1Comparator.NewValue);
		
		Transform cc2Properties = currencies.FindChild("CC2");
		ITroopConfigPropComparator cc2Comparator = troopConfigurationManager.TotalTerritoryProductionCC2;
		UIEvolveValues cc2EvolveValue = cc2Properties.GetComponent<UIEvolveValues>();
		cc2EvolveValue.SetOldValue(cc2Comparator.NewValue - cc2Comparator.Diff);
		cc2EvolveValue.SetValue(cc2Comparator.NewValue);
		
		Transform cc3Properties = currencies.FindChild("CC3");
		ITroopConfigPropComparator cc3Comparator = troopConfigurationManager.TotalTerritoryProductionCC3;
		UIEvolveValues cc3EvolveValue = cc3Properties.GetComponent<UIEvolveValues>();
		cc3EvolveValue.SetOldValue(cc3Comparator.NewValue - cc3Comparator.Diff);
		cc3EvolveValue.SetValue(cc3Comparator.NewValue);

		// Outside the linear main tutorial, zero or fewer selected troops lock the confirm button;
		// during that tutorial the state set elsewhere is kept.
		if (!TutorialPanel.IsTutorial(TutorialId.TUT_LINEAR_MAIN))
		{
			if (troopConfigurationManager.TotalTerritoryTroopsCount.NewValue <= 0) {
				confirmButtonColorState.SetState(UIColorState.State.Lock);
			}
			else {
				confirmButtonColorState.SetState(UIColorState.State.Unlock);
			}
		}
	}


	private void setZombieAttackCountdown(Countdown countdown)
	{
		if(countdown == null)
		{
			return;
		}

		// Ticks once a second; the direct call below fills the label at once instead of after the
		// first tick.
		countdown.AddTickListener(this.OnNextAttackCountdown,TickInterval.SECOND_1);
		this.OnNextAttackCountdown(countdown);
	}	
	private void OnNextAttackCountdown(Countdown countdown)
	{
		if (nextAttackLabel != null) {
			// The time is cut to whole seconds before formatting, so 90.7 seconds shows as 90.
			double remaingTime = countdown.GetTimeSpanToEnd().TotalSeconds;
			TimeSpan remainingTime = DateUtils.GetSecondsToTimeSpan((int)remaingTime);
			
			nextAttackLabel.text = _dates.GetTimeSpanToLocalizedString(remainingTime);
		}
	}
	
	public void OnTouchConfirm (Transform transform)
	{
		if (this.troopConfigurationManager == null)
			return;
		
		// A locked confirm button blocks the request here, not only visually.
		if (this.confirmButtonColorState.GetState() == UIColorState.State.Lock) {
			return;
		}
		
		this.popupBusy = PopupManager.GetInstance().CreatePopupBusy();
		// The busy popup stays up until the configurator calls OnTroopConfigurationConfirmResult
		// on this object.
		this.troopConfigurationManager.ConfirmConfiguration(this);
	}
	
	/// <summary>
	/// Closes the busy popup on every result. Success needs nothing more here, an unreachable
	/// server offers a retry, a user cancel is silent, and any other failure shows a generic
	/// message.
	/// </summary>
	public void OnTroopConfigurationConfirmResult (TroopConfigurationConfirmResult result, CallError error = null)
	{
		if (this.popupBusy != null) {
			GameObject.Destroy(this.popupBusy.gameObject);
		}
		
		if (result != TroopConfigurationConfirmResult.SUCCESS) {
			if (result == TroopConfigurationConfirmResult.ERROR_CANT_REACH_SERVER) {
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
	}
	
	private void OnTouchRetryNo (Popup popup)
	{
		popup.Hide();
	}
	
	/// <summary>
	/// The retry goes back through OnTouchConfirm, so the checks run again and a new busy popup
	/// appears.
	/// </summary>
	private void OnTouchRetryYes (Popup popup)
	{
		popup.Hide();
		OnTouchConfirm(null);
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
		// Removes the three night-attack listeners added in OnActive.
		if (zombieNightProvider != null) {
			zombieNightProvider.RemoveEventListener("EVT_ZOMBIE_ATTACK_IS_IN_IMMINENT_ATTACK_CHANGED", new EventListener(onImminentAttackModeChanged));
			zombieNightProvider.RemoveEventListener("EVT_ZOMBIE_ATTACK_HAS_NEXT_ATTACK_CHANGED", new EventListener(onZombieAttackCountownReady));
			zombieNightProvider.RemoveEventListener("EVT_ZOMBIE_ATTACK_ATTACK_COUNTDOWN_READY", new EventListener(onZombieAttackCountownReady));

		}
		
		if(zombieNightProvider != null && zombieNightProvider.ZombieNightAttackCountdown!= null)
		{
			// The per-second tick added through setZombieAttackCountdown is removed from the
			// provider's current countdown.
			zombieNightProvider.ZombieNightAttackCountdown.RemoveTickListener(OnNextAttackCountdown);
		}


		// Dropping the configurator turns the touch handlers into no-ops until the next OnActive;
		// a second call finds it null and skips this block.
		if (this.troopConfigurationManager != null) {
			//call remove listener -- cannot bind multiple time same listener
			this.troopConfigurationManager.RemoveEventListener("EVT_TROOP_CONF_TOTAL_PROP_CHANGED", new EventListenerWithTarget(OnPropertyChanged));
			this.troopConfigurationManager = null;
		}
	}

	public override void OnDestroy ()
	{
		// Unhooks every listener even when the panel is destroyed while still active.
		this.OnDeactivate();
		base.OnDestroy();
	}	
}
