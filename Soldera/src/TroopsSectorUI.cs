/*
 * Runs a Unity panel where the player compares their faction's troop totals on a sector with the
 * opponent above or below it, then confirms or cancels. Services are fetched lazily from
 * Plugin.Instance and cached on first use. Widget references are found once the plugin reports
 * ready. OnActive then binds the panel to the sector configurator, subscribing to its
 * property-change event and a once-per-second countdown tick. Confirming is asynchronous: a busy
 * popup stays up until the manager calls back through OnTroopConfigurationConfirmResult.
 * OnDeactivate removes the subscriptions and disposes the countdown, and OnDestroy runs it as
 * well.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using Faction;
using SOLDERA.Map;
using SOLDERA.Timer;
using SOLDERA.UI;
using SOLDERA.Sound;
using Troops;
using UnityEngine;

/// <summary>
/// Implements ITroopConfigurationListener so the panel can pass itself to ConfirmConfiguration and
/// receive the result.
/// </summary>
public class TroopsSectorUI : CorePluginScript, ITroopConfigurationListener
{
	private Transform root;
	private Transform userProperties;
	private Transform opponentProperties;
	private Transform userBlazonTransform;
	private Transform opponentBlazonTransform;
	private Transform timerTransform;
	private UILabel timerLabel;
	private UISprite timerIcon;
	private UILabel opponentLabel;
	private Countdown countdownTimer;
	private Transform cancelButtonTransform;
	private Transform confirmButtonTransform;
	private Transform switchModeButton;
	private UISprite leftButtonSprite;
	private UISprite rightButtonSprite;
	private GameObject leftSelectSprite;
	private GameObject rightSelectSprite;
	private UIColorState confirmButtonColorState;
	
	private UIBlazon leftBlazon;
	private UIBlazon rightBlazon;
	private ITroopSectorConfigurationManager troopConfigurationManager;

	private PopupBusy popupBusy;

	/// <summary>
	/// Chooses the opponent shown: FactionAbove when true, FactionUnder when false. OnActive never
	/// resets it, so the mode carries over between activations.
	/// </summary>
	private bool inAttackMode = true; // true for attack, false for defense
	/// <summary>
	/// Kept apart from the manager so the success path can still request sector details, even
	/// though OnDeactivate sets troopConfigurationManager to null.
	/// </summary>
	private long sectorId = -1;

	/// <summary>
	/// Lazy cache: the first read stores Plugin.Instance. If that is still null, nothing is cached
	/// and the next read looks it up again.
	/// </summary>
	private Plugin __plugin;
	private Plugin _plugin
	{
		get
		{
			if (null != __plugin)
				return __plugin;
			return __plugin = Plugin.Instance;
		}
	}

	/// <summary>
	/// Same lazy pattern as _plugin, resolving the actor by interface type through GetGameActor.
	/// The provider properties below follow it too.
	/// </summary>
	private ILocalizer __localizer;
	private ILocalizer _localizer
	{
		get
		{
			if (__localizer != null)
				return __localizer;
			return __localizer = _plugin.GetGameActor<ILocalizer>();
		}
	}

	private ITroopLogicProvider __troopLogicProvider;
	private ITroopLogicProvider _troopLogicProvider
	{
		get
		{
			if (__troopLogicProvider != null)
				return __troopLogicProvider;
			return __troopLogicProvider = _plugin.GetGameActor<ITroopLogicProvider>();
		}
	}

	private IDateProvider __dates;
	private IDateProvider _dates
	{
		get
		{
			if (__dates	!= null)
				return __dates;
			return __dates = _plugin.GetGameActor<IDateProvider>();
		}
	}

	/// <summary>
	/// Because this field is public, a value assigned from outside is returned as is and skips the
	/// GetGameActor lookup.
	/// </summary>
	public IFactionsProvider __factionsProvider;
	private IFactionsProvider _factionsProvider
	{
		get
		{
			if (__factionsProvider != null)
				return __factionsProvider;
			return __factionsProvider = _plugin.GetGameActor<IFactionsProvider>();
		}
	}

	private ISectorProvider __sectorProvider;
	private ISectorProvider _sectorProvider
	{
		get
		{
			if (__sectorProvider != null)
				return __sectorProvider;
			return __sectorProvider = _plugin.GetGameActor<ISectorProvider>();
		}
	}

	public override void Awake()
	{
		base.Awake();

		// Cached here because _onPluginReady and the refresh methods resolve every child through
		// root.
		root = gameObject.transform;
	}

	public override void Start()
	{
		base.Start();

	}
	
	protected override void _onPluginReady()
	{
		base._onPluginReady();
		
		// Children are looked up by name. If one is renamed, FindChild returns null and the
		// following component calls throw.
		userProperties = root.FindChild("UserProperties");
		opponentProperties = root.FindChild("OpponentProperties");
		userBlazonTransform = root.FindChild("UserBlazon");
		opponentBlazonTransform = root.FindChild("OpponentBlazon");
		
		timerTransform = root.FindChild("ContainerLeft");
		timerLabel = timerTransform.GetComponentInChildren<UILabel>();
		timerIcon = timerTransform.FindChild("IconTimer").GetComponent<UISprite>();
		
		var containerRight = root.FindChild("ContainerRight");
		opponentLabel = containerRight.GetComponentInChildren<UILabel>();
		
		cancelButtonTransform = root.FindChild("CancelButton");
		confirmButtonTransform = root.FindChild("ConfirmButton");
		
		switchModeButton = root.FindChild("ModeButton");
		var leftButton = switchModeButton.FindChild("LeftButton");
		leftButtonSprite = leftButton.GetComponent<UISprite>();
		leftSelectSprite = leftButton.FindChild("LeftSelectSprite").gameObject;
		
		var rightButton = switchModeButton.FindChild("RightButton");
		rightButtonSprite = rightButton.GetComponent<UISprite>();
		rightSelectSprite = rightButton.FindChild("RightSelectSprite").gameObject;
		
		confirmButtonColorState = confirmButtonTransform.GetComponent<UIColorState>();
		
		// One blazon prefab is instantiated under each anchor. Local position and scale are reset
		// after reparenting so each copy sits at its anchor's origin at unit scale.
		GameObject blazonInstance = Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject;
		blazonInstance.transform.parent = userBlazonTransform;
		blazonInstance.transform.localPosition = Vector3.zero;
		blazonInstance.transform.localScale = Vector3.one;
		leftBlazon = blazonInstance.GetComponent<UIBlazon>();
		
		blazonInstance = Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject;
		blazonInstance.transform.parent = opponentBlazonTransform;
		blazonInstance.transform.localPosition = Vector3.zero;
		blazonInstance.transform.localScale = Vector3.one;
		rightBlazon = blazonInstance.GetComponent<UIBlazon>();
		
		// The second argument is the text shown when the key has no localization.
		cancelButtonTransform.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("BUTTON_CANCEL", "CANCEL");
		confirmButtonTransform.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("BUTTON_CONFIRM", "CONFIRM");
	}

	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape goes through the same path as the cancel button, which does nothing while no
			// manager is bound.
			OnTouchCancel(null);
		}
	}

	public void OnActive()
	{
		// Leaves troopConfigurationManager null when the plugin isn't ready, so every handler that
		// checks it stays inert.
		if (!Plugin.Instance.IsReady)
			return;
		
		troopConfigurationManager = _troopLogicProvider.SectorConfigurator;
		troopConfigurationManager.AddEventListener("EVT_TROOP_CONF_TOTAL_PROP_CHANGED", OnUserPropertyChanged);
		
		UpdateSwitchButtons();
		
		// Timer priority: a scheduled attack wins over a shield, and with neither the timer is
		// hidden. In the hidden case countdownTimer keeps its old value, which is null after
		// OnDeactivate.
		if (troopConfigurationManager.IsAttackScheduled)
		{
			timerTransform.gameObject.SetActive(true);
			countdownTimer = troopConfigurationManager.NextAttackCountdown;
			timerIcon.spriteName = "icon_attack_double";
		}
		else if (troopConfigurationManager.HasShield)
		{
			timerTransform.gameObject.SetActive(true);
			countdownTimer = troopConfigurationManager.ShieldCountdown;
			timerIcon.spriteName = "icon_shield";
		}
		else
		{
			timerTransform.gameObject.SetActive(false);
		}
		
		if (countdownTimer != null)
		{
			// Registers for a tick every second, then calls the handler once so the label is
			// filled without waiting for the first tick.
			countdownTimer.AddTickListener(OnUpdateTimer, TickInterval.SECOND_1);
			OnUpdateTimer(countdownTimer);
		}
		
		confirmButtonColorState.SetState(UIColorState.State.Unlock);
		
		// Stores the id for the confirm callback and shows the player's own faction blazon on the
		// left.
		sectorId = troopConfigurationManager.Sector.SectorId;
		leftBlazon.SetData(troopConfigurationManager.Sector.FoSBlazonId);
		
		// Initial draw; the dispatcher argument isn't read, so null is passed.
		OnUserPropertyChanged(null);
		OnOpponentProperty();
	}

	/// <summary>
	/// Right blazon follows the mode. It is given -1 when no faction sits on that side.
	/// </summary>
	private void OnUpdateBlazons()
	{
		if (troopConfigurationManager.Sector.FactionAbove != null && inAttackMode)
		{
			rightBlazon.SetData(troopConfigurationManager.Sector.FactionAbove.FoSBlazonId);
		}
		else if (troopConfigurationManager.Sector.FactionUnder != null && !inAttackMode)
		{
			rightBlazon.SetData(troopConfigurationManager.Sector.FactionUnder.FoSBlazonId);
		}
		else
		{
			rightBlazon.SetData(-1);
		}
	}
	
	private void OnUpdateTimer(Countdown countdown)
	{
		// Truncates the remaining seconds to an int before formatting, so 90.7 seconds shows as
		// 90.
		var timeSpan = DateUtils.GetSecondsToTimeSpan((int)countdown.GetTimeSpanToEnd().TotalSeconds);
		timerLabel.text = _dates.GetTimeSpanToLocalizedString (timeSpan);
	}
	
	private void OnUserPropertyChanged(IEventDispatcher eventDispatcher)
	{
		// Property events can arrive while the panel is hidden or unbound; those are ignored.
		if (!root.gameObject.activeSelf)
			return;
		
		if (troopConfigurationManager == null)
			return;
		
		OnUpdateBlazons();
		
		var countTransform = userProperties.FindChild("Count");
		countTransform.GetComponentInChildren<UILabel>().text = troopConfigurationManager.MyFactionTotalSoldiers.NewValue.ToString();
		
		var attackTransform = userProperties.FindChild("Attack");
		var factionAverageAttack = troopConfigurationManager.MyFactionAverageAttack;
		var attackUIEvolve = attackTransform.GetComponent<UIEvolveValues>();
		// The previous value is rebuilt as NewValue - Diff. For example, NewValue 12 with Diff 3
		// gives 9, so the widget shows a change from 9 to 12.
		attackUIEvolve.SetOldValue(factionAverageAttack.NewValue - factionAverageAttack.Diff);
		attackUIEvolve.SetValue(factionAverageAttack.NewValue);
		
		var defenseTransform = userProperties.FindChild("Defense");
		var factionAverageDefense = troopConfigurationManager.MyFactionAverageDefense;
		var defenseUIEvolve = defenseTransform.GetComponent<UIEvolveValues>();
		defenseUIEvolve.SetOldValue(factionAverageDefense.NewValue - factionAverageDefense.Diff);
		defenseUIEvolve.SetValue(factionAverageDefense.NewValue);
		
		var speedTransform = userProperties.FindChild("Speed");
		var factionAverageSpeed = troopConfigurationManager.MyFactionAverageSpeed;
		var speedUIEvolve = speedTransform.GetComponent<UIEvolveValues>();
		speedUIEvolve.SetOldValue(factionAverageSpeed.NewValue - factionAverageSpeed.Diff);
		speedUIEvolve.SetValue(factionAverageSpeed.NewValue);
	}

	private void OnOpponentProperty()
	{
		if (!root.gameObject.activeSelf)
			return;
		
		if (troopConfigurationManager == null)
			return;
		
		OnUpdateBlazons();
		
		// Same above/under choice as OnUpdateBlazons, driven by inAttackMode.
		IFactionOnSector factionOnSector;
		if (inAttackMode)
		{
			factionOnSector = troopConfigurationManager.Sector.FactionAbove;
		}
		else
		{
			factionOnSector = troopConfigurationManager.Sector.FactionUnder;
		}
		var messageTransform = opponentProperties.FindChild("Message");
		var countTransform = opponentProperties.FindChild("Count");
		var attackTransform = opponentProperties.FindChild("Attack");
		var defenseTransform = opponentProperties.FindChild("Defense");
		var speedTransform = opponentProperties.FindChild("Speed");
		// With an opponent, the message is hidden and the stat rows are shown. Without one, it is
		// the other way round.
		if (factionOnSector != null)
		{
			messageTransform.gameObject.SetActive(false);
			countTransform.gameObject.SetActive(true);
			attackTransform.gameObject.SetActive(true);
			defenseTransform.gameObject.SetActive(true);
			speedTransform.gameObject.SetActive(true);
			
			countTransform.GetComponentInChildren<UILabel>().text = factionOnSector.FoSTotalTroopsCount.ToString();
			// Only the opponent's troop count is revealed; attack, defense and speed show "*".
			attackTransform.GetComponentInChildren<UILabel>().text = "*";
			defenseTransform.GetComponentInChildren<UILabel>().text = "*";
			speedTransform.GetComponentInChildren<UILabel>().text = "*";
		}
		else
		{
			messageTransform.gameObject.SetActive(true);
			countTransform.gameObject.SetActive(false);
			attackTransform.gameObject.SetActive(false);
			defenseTransform.gameObject.SetActive(false);
			speedTransform.gameObject.SetActive(false);
			
			messageTransform.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("TROOP_SECTOR_NO_OPPONENT", "No current adversary");
		}
	}
	
	public void OnTouchConfirm(Transform transform)
	{
		if (troopConfigurationManager == null)
			return;
		
		// The busy popup is removed in OnTroopConfigurationConfirmResult, whatever the result.
		popupBusy = PopupManager.GetInstance().CreatePopupBusy();
		
		troopConfigurationManager.ConfirmConfiguration(this);
		// The result of the confirm is in OnTroopConfigurationConfirmResult()
	}
	
	/// <summary>
	/// Success plays the vehicle sound and asks for full sector details using the cached sectorId.
	/// An unreachable server offers a retry. A user cancel shows nothing, and any other result
	/// shows a generic error.
	/// </summary>
	public void OnTroopConfigurationConfirmResult(TroopConfigurationConfirmResult result, CallError error = null)
	{
		if (popupBusy != null)
		{
			Destroy(popupBusy.gameObject);
		}
		
		if (result == TroopConfigurationConfirmResult.SUCCESS)
		{
			SoundFxManager.Instance.PlaySound(SoundIds.ANIM_MOVE_VEHICLE_ATTACK);
			_sectorProvider.RequestFullDetailsForSector(sectorId, true);
		}
		else if (result == TroopConfigurationConfirmResult.ERROR_CANT_REACH_SERVER)
		{
			string title = _localizer.GetLocalizedText("TITLE_SORRY", "Sorry");
			string desc = _localizer.GetLocalizedText("MESSAGE_CANT_REACH_SERVER", "Can't reach server. Retry?");
			string textNo = _localizer.GetLocalizedText("BUTTON_NO", "NO");
			string textYes = _localizer.GetLocalizedText("BUTTON_YES", "YES");

			PopupQuestion popupQuestion = PopupManager.GetInstance().CreatePopupQuestion(title, desc, textNo, textYes);
			popupQuestion.OnNo = OnTouchRetryNo;
			popupQuestion.OnYes = OnTouchRetryYes;
		}
		else if (result != TroopConfigurationConfirmResult.ERROR_USER_CANCELLED)
		{
			string title = _localizer.GetLocalizedText("TITLE_SORRY", "Sorry");
			string desc = _localizer.GetLocalizedText("ERROR_OCCURED", "Error occured.");
			PopupManager.GetInstance().CreatePopupMessage(title, desc);
		}
	}

	private void OnTouchRetryNo(Popup popup)
	{
		popup.Hide();
	}
	
	/// <summary>
	/// Retrying reruns OnTouchConfirm. If the panel was deactivated in the meantime, the manager is
	/// null and nothing happens, not even the busy popup.
	/// </summary>
	private void OnTouchRetryYes(Popup popup)
	{
		popup.Hide();
		OnTouchConfirm(null);
	}
	
	/// <summary>
	/// Recruit results are not handled by this panel.
	/// </summary>
	public void OnTroopRecruitResult(ITroopConfigSlot slot, TroopConfigurationRecruitResult result)
	{
	}
	
	public void OnTouchState(Transform transform)
	{
		// Flips the mode, relabels the opponent header, then redraws the buttons, the blazon and
		// the opponent stats for the new side.
		inAttackMode = !inAttackMode;
		
		if (inAttackMode)
		{
			opponentLabel.text = _localizer.GetLocalizedText("TROOP_SECTOR_OPPONENT_TARGET", "Your target");
		}
		else
		{
			opponentLabel.text = _localizer.GetLocalizedText("TROOP_SECTOR_OPPONENT_HUNTER", "Your hunter");
		}
		
		UpdateSwitchButtons();
		OnUpdateBlazons();
		OnOpponentProperty();
	}
	
	/// <summary>
	/// Attack mode gives the left button the "button_blue" sprite and shows the right select
	/// marker. Defense mode swaps both.
	/// </summary>
	private void UpdateSwitchButtons()
	{
		if (inAttackMode)
		{
			leftButtonSprite.spriteName = "button_blue";
			rightButtonSprite.spriteName = "button_blue_thin";
			leftSelectSprite.SetActive(false);
			rightSelectSprite.SetActive(true);
		}
		else
		{
			leftButtonSprite.spriteName = "button_blue_thin";
			rightButtonSprite.spriteName = "button_blue";
			leftSelectSprite.SetActive(true);
			rightSelectSprite.SetActive(false);
		}
	}
	
	public void OnTouchCancel(Transform transform)
	{
		if (troopConfigurationManager == null)
			return;
		
		// Cancellation is left entirely to the manager; the panel does not hide itself here.
		troopConfigurationManager.CancelConfiguration();
	}
	
	public void OnPause()
	{
	}
	
	public void OnDeactivate()
	{
		if (troopConfigurationManager != null)
		{
			// Removes the same delegate that OnActive added. Nulling the manager turns the
			// handlers into no-ops until the next OnActive.
			troopConfigurationManager.RemoveEventListener("EVT_TROOP_CONF_TOTAL_PROP_CHANGED", OnUserPropertyChanged);
			
			troopConfigurationManager = null;
		}
		
		// Stops the tick and disposes the countdown taken from the manager. Once both fields are
		// null, later calls do nothing.
		if (countdownTimer != null)
		{
			countdownTimer.RemoveTickListener(OnUpdateTimer);
			countdownTimer.Dispose();
			countdownTimer = null;
		}
	}

	public override void OnDestroy()
	{
		// Runs the deactivate cleanup so the event and tick subscriptions don't outlive the
		// object.
		OnDeactivate();

		base.OnDestroy();
	}
}
