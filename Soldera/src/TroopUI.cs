/*
 * Drives one troop entry in a scrolling troop menu: a character sprite plus a popup with info,
 * recruit and fill buttons and a level, attack, defense and speed summary. Awake caches child
 * transforms, hands show and hide handlers to the scroll item, builds scale and alpha tweens on
 * the popup and subscribes to the sector slot's soldiers-count event. SetTroop must follow to fill
 * in the sprite, labels and lock state. Recruit taps go to a territory slot matched by troop type
 * when a territory configurator exists, otherwise to the single sector slot; fill taps always use
 * the sector slot. Recruit results come back through the listener callbacks as toasts or popups.
 */
using System;
using SOLDERA.UI;
using SOLDERA.Utility;
using Troops;
using UnityEngine;
using Com.NordeVo.Core;
using Com.NordeVo.Localization;
using Com.NordeVo.Core.Event;
using SOLDERA.Tutorial;
using HQ;

/// <summary>
/// Troop Item Manager.
/// </summary>
public class TroopUI : MonoBehaviour, ITroopConfigurationListener
{
	/// <summary>
	/// The GameObject's own transform, searched by child name in Awake.
	/// </summary>
	private Transform _root;
	private ITroop _troop;
	private Transform _character;
	/// <summary>
	/// Holds the buttons and property labels; its scale and alpha are the ones animated.
	/// </summary>
	private Transform _popup;
	private Transform _infoButton;
	/// <summary>
	/// First found under the root in Awake, where its UIColorState is taken, then reassigned in
	/// OnLoad to the popup's RecruitButton child.
	/// </summary>
	private Transform _recruitButton;
	private UIColorState _colorRecruitButton;
	private Transform _fillButton;
	private UILabel _fillTitle;
	private UILabel _fillPrice;
	private UIColorState _color;
	private TroopsUI _troopsUi;
	private UIScrollViewMenuItem _scrollViewMenuItem;
	/// <summary>
	/// Set from outside through SetSlot and used only for the fill button's count, price and
	/// visibility.
	/// </summary>
	private ITroopConfigSlot _slot;
	/// <summary>
	/// Read from the logic provider in Awake; OnTouchFill and OnTouchYes expect it to be set.
	/// </summary>
	private ITroopSectorConfigurationManager _sectorTroopConfigurationManager = null;

	// Anim.
	private Vector3 SCALE_BEGIN = new Vector3(0.8f, 0.8f);
	private Vector3 SCALE_END = new Vector3(1.0f, 1.0f);
	private float ALPHA_BEGIN = 0.0f;
	private float ALPHA_END = 1.0f;

	private TweenScale _tweenScale;
	private TweenAlpha _tweenAlpha;
	/// <summary>
	/// Showing takes 0.15 s and hiding 0.1 s.
	/// </summary>
	private float TWEEN_FORWARD_DURATION = 0.15f;
	private float TWEEN_REVERSE_DURATION = 0.1f;
	private UITweener.Method TWEEN_METHOD = UITweener.Method.Linear;

	/// <summary>
	/// Backing fields for the lazy properties below.
	/// </summary>
	private Plugin __plugin;
	private ILocalizer __localizer;
	private ITroopLogicProvider __troopLogicProvider;
	private IHQInventoryProvider __hqInventoryProvider;

	private Plugin _plugin
	{
		// Fetched on first use and cached; a null result is fetched again on the next access.
		get	{
			if (null != __plugin)
				return __plugin;

			return __plugin = Plugin.Instance;
		}
	}

	private ILocalizer _localizer
	{
		get	{
			if (null != __localizer)
				return __localizer;

			return __localizer = _plugin.GetGameActor<ILocalizer>();
		}
	}

	private ITroopLogicProvider _troopLogicProvider {

		get	{
			if (null != __troopLogicProvider)
				return __troopLogicProvider;
			
			return __troopLogicProvider = _plugin.GetGameActor<ITroopLogicProvider>();
		}
	}

	private IHQInventoryProvider _hqInventoryProvider {

		get {
			if (null != __hqInventoryProvider)
				return __hqInventoryProvider;
			
			return __hqInventoryProvider = _plugin.GetGameActor<IHQInventoryProvider>();
		}
	}

	// Use this for initialization
	public void Awake()
	{
		// Children are found by name, so renaming Popup, RecruitButton or Character in the prefab
		// breaks these lookups.
		_root = gameObject.transform;
		_popup = NGUIUtility.GetInstance().Find(_root, "Popup");
		_recruitButton = NGUIUtility.GetInstance().Find(_root, "RecruitButton");
		_colorRecruitButton = _recruitButton.GetComponent<UIColorState>();
		_character = NGUIUtility.GetInstance().Find(_root, "Character");
		_color = _character.GetComponent<UIColorState>();
		// OnCheckButtons reaches the tutorial transform through this TroopsUI.
		_troopsUi = UnityEngine.Object.FindObjectOfType(typeof(TroopsUI)) as TroopsUI;
		_scrollViewMenuItem = _root.GetComponent<UIScrollViewMenuItem>();
		_scrollViewMenuItem.OnShowPopup = OnShowPopup;
		_scrollViewMenuItem.OnHidePopup = OnHidePopup;

		// Tween.
		_tweenScale = _popup.gameObject.AddComponent<TweenScale>();
		_tweenScale.from = SCALE_BEGIN;
		_tweenScale.to = SCALE_END;
		_tweenScale.method = TWEEN_METHOD;
		_tweenScale.StopAllCoroutines();
		_tweenScale.enabled = false;
		_tweenScale.AddOnFinished(OnCompleteTween);
		_tweenAlpha = _popup.gameObject.AddComponent<TweenAlpha>();
		_tweenAlpha.from = ALPHA_BEGIN;
		_tweenAlpha.to = ALPHA_END;
		_tweenAlpha.method = UITweener.Method.Linear;
		_tweenAlpha.StopAllCoroutines();
		_tweenAlpha.enabled = false;

		// Puts the popup in the tweens' start state so the first PlayForward animates from hidden.
		_popup.localScale = SCALE_BEGIN;
		_popup.GetComponent<UIWidget>().alpha = ALPHA_BEGIN;

		_sectorTroopConfigurationManager = _troopLogicProvider.SectorConfigurator;
		// OnDestroy removes this same handler under the same null checks.
		if ( (null != _sectorTroopConfigurationManager) && (null != _sectorTroopConfigurationManager.Slot) )
			_sectorTroopConfigurationManager.Slot.AddEventListener("EVT_TROOP_CONF_SLOT_SOLDIERS_COUNT_CHANGED", OnRefreshFillButton);
	}

	public ITroop GetTroop()
	{
		return _troop;
	}

	public void SetTroop(ITroop troop)
	{
		_troop = troop;
		OnLoad();
	}

	public TroopsUI GetTroopsUI()
	{
		return _troopsUi;
	}

	public void SetSlot(ITroopConfigSlot slot)
	{
		_slot = slot;
	}

	public bool IsLocked()
	{
		// A UI item with no troop yet counts as locked.
		var troop = GetTroop ();
		if (troop == null)
			return true;

		return troop.ActiveLevel.IsLocked;
	}

	public Transform GetRecruitButton()
	{
		return _recruitButton;
	}

	/// <summary>
	/// Loads character information.
	/// </summary>
	private void OnLoad()
	{
		// Does nothing until a troop is set.
		ITroop troop = GetTroop();
		if (troop == null)
			return;

		_character.GetComponent<UISprite>().spriteName = troop.Description.Asset.Id;
		_character.GetComponent<UIButton>().normalSprite = troop.Description.Asset.Id;

		if (troop.ActiveLevel.IsLocked)
		{
			_color.SetState(UIColorState.State.Lock);
		}
		else
		{
			_color.SetState(UIColorState.State.Unlock);
		}

		//Buttons
		_infoButton = _popup.FindChild("InfoButton");
		// The info button is hidden while the main linear tutorial runs.
		_infoButton.gameObject.SetActive(!TutorialPanel.IsTutorial(TutorialId.TUT_LINEAR_MAIN));
		
		_recruitButton = _popup.FindChild("RecruitButton");
		_recruitButton.FindChild("Title").GetComponent<UILabel>().text = _localizer.GetLocalizedText("BUTTON_RECRUIT", "RECRUIT");
		
		var reqruitprice = _recruitButton.FindChild("Price").GetComponentInChildren<UILabel>();
		// The label shows the magnitude whatever the sign, so a value of -150 displays as 150.
		reqruitprice.text = Math.Abs(troop.RecruitPrice.GetUniqueItemValue()).ToString();
		
		_fillButton = _popup.FindChild("FillButton");
		_fillTitle = _fillButton.FindChild("Title").GetComponent<UILabel>();
		_fillPrice = _fillButton.FindChild("Price").GetComponentInChildren<UILabel>();
		
		// Stays hidden here; only OnShowPopup and OnRefreshFillButton reveal it, and only when the
		// slot can fill with this troop type.
		_fillButton.gameObject.SetActive(false);

		// Locked.
		if (troop.ActiveLevel.IsLocked)
		{
			// Switch to Construct.
			_recruitButton.FindChild("Title").gameObject.SetActive(false);
			_recruitButton.FindChild("Price").gameObject.SetActive(false);
			_colorRecruitButton.SetState(UIColorState.State.Lock);

			IVehicleOwned vehicle = _hqInventoryProvider.GetOwnedVehicleAtHighestLevel(VehicleType.TROOPS_RECRUITMENT);
			string vehicleName = vehicle.Description.Title;
			string level = troop.ActiveLevel.LevelPrice.LevelConstraint.LevelName;
			string str = _localizer.GetLocalizedText("POPUP_TROOPS_UPGRADE_CONSTRAINT_RECRUITMENT_VEHICLE_LEVEL",
				new object[] {
					level,
					vehicleName
				}, "Level {0} {1} Required");
			
			var constraint = _recruitButton.FindChild("Constraint");
			constraint.GetComponent<UILabel>().text = str;
		}
		else	// unlocked.
		{
			// Unlocked troops show title and price and drop the constraint label.
			_recruitButton.FindChild("Constraint").gameObject.SetActive(false);
			_colorRecruitButton.SetState(UIColorState.State.Unlock);
		}

		// Properties.
		Transform properties = _popup.FindChild("Properties");
		UIRatingBar level_ = properties.FindChild("Level").GetComponent<UIRatingBar>();
		// LevelIndex counts from zero, so index 2 shows a rating of 3.
		level_.SetRate(troop.ActiveLevel.LevelIndex + 1);

		var attack = properties.FindChild("Attack");
		attack.GetComponentInChildren<UILabel>().text = troop.ActiveLevel.Abilities.Attack.ToString();
		
		var defense = properties.FindChild("Defense");
		defense.GetComponentInChildren<UILabel>().text = troop.ActiveLevel.Abilities.Defense.ToString();
		
		var speed = properties.FindChild("Speed");
		speed.GetComponentInChildren<UILabel>().text = troop.ActiveLevel.Abilities.Speed.ToString();

		// Initialize status.
		_popup.gameObject.SetActive(false);
		if (_scrollViewMenuItem.IsCenter())
		{
			_popup.gameObject.SetActive(true);
			_popup.localScale = Vector3.one;
			_popup.GetComponent<UIWidget>().alpha = ALPHA_END;
		}
	}

	/// <summary>
	/// Events
	/// </summary>
	public void OnTouchInfo(Transform transform)
	{
		var popup = PopupManager.GetInstance().CreatePopupTroopInfo(GetTroop());
		popup.OnCancel = this.OnTouchInfoCancel;
	}

	public void OnTouchInfoCancel(Popup popup)
	{

	}

	/// <summary>
	/// Locked troops cannot be recruited.
	/// </summary>
	public void OnTouchRecruit(Transform transform)
	{
		if (_troop.ActiveLevel.IsLocked)
			return;

		ITroopConfigSlot slot;
		bool isSingleTroopConfiguration = false;
		// With a territory configurator the slot is the one matching this troop type; otherwise
		// the sector's single slot is used and treated as holding one troop type.
		if (_troopLogicProvider.TerritoryConfigurator != null)
			slot = _troopLogicProvider.TerritoryConfigurator.GetSlotWithType (_troop.TroopType);
		else {
			slot = _sectorTroopConfigurationManager.Slot;
			isSingleTroopConfiguration = true;
		}

		if (slot != null)
		{
			// In the single-slot case, a slot already holding soldiers of another type is
			// rejected: 5 soldiers of type A and a tap on type B gives the no-slot message.
			if (isSingleTroopConfiguration && slot.Unit.SoldiersCount > 0 && slot.Unit.TroopType != _troop.TroopType) {
				string title = _localizer.GetLocalizedText("TITLE_SORRY", "Sorry");
				string message = _localizer.GetLocalizedText("TROOPS_MESSAGE_NO_SLOTS_ARE_AVAILABLE", "No more available slot");
				PopupManager.GetInstance().CreatePopupMessage(title, message);
			} else {
				slot.RecruitOne (this, _troop.TroopType);

				if (isSingleTroopConfiguration) {
					// Updated right after RecruitOne; the price is unit price times missing
					// soldiers, so price 20 and 4 missing gives "FILL WITH 4" and 80.
					_fillTitle.text =  _localizer.GetLocalizedText("BUTTON_FILL_WITH", "FILL WITH") + " " + _slot.MissingSoldiersToFill (_troop.TroopType).ToString ();
					_fillPrice.text = Math.Abs (_troop.RecruitPrice.GetUniqueItemValue () * _slot.MissingSoldiersToFill (_troop.TroopType)).ToString ();
				}
			}
		}
		else
		{
			string title = _localizer.GetLocalizedText("TITLE_SORRY", "Sorry");
			string message = _localizer.GetLocalizedText("TROOPS_MESSAGE_NO_SLOTS_ARE_AVAILABLE", "No more available slot");
			PopupManager.GetInstance().CreatePopupMessage(title, message);
		}
	}

	public void OnTouchFill (Transform transform)
	{
		// HasDismissableUnit is compared against troop types; zero or this troop's own type fills
		// at once, any other type asks first whether to dismiss the existing troops.
		ITroopConfigSlot slot = _sectorTroopConfigurationManager.Slot;
		if (null != slot) {
			if ((slot.HasDismissableUnit != 0) && (slot.HasDismissableUnit != _troop.TroopType)) {
				ShowDismissPopup ();
			} else {
				slot.Fill (_troop.TroopType, this);
			}
		}
	}

	private void ShowDismissPopup ()
	{
		string title = _localizer.GetLocalizedText("TITLE_WARNING", "Warning");
		string message = _localizer.GetLocalizedText ("MESSAGE_TROOP_SLOT_CLEAR", "Dismiss existing troops?");
		string no = _localizer.GetLocalizedText("BUTTON_NO", "NO");
		string yes = _localizer.GetLocalizedText("BUTTON_YES", "YES");
		
		PopupQuestion popup = PopupManager.GetInstance().CreatePopupQuestion(title, message, no, yes);
		popup.OnNo = OnTouchNo;
		popup.OnYes = OnTouchYes;
	}

	public void OnTouchYes(Popup popup)
	{
		// Runs only after the player confirms dismissal, then fills the sector slot with this
		// troop type.
		ITroopConfigSlot slot = _sectorTroopConfigurationManager.Slot;
		slot.Fill (_troop.TroopType, this);
		popup.Hide();
	}

	public void OnTouchNo(Popup popup)
	{
		popup.Hide();
	}

	/// <summary>
	/// Implements ITroopConfigurationListener
	/// </summary>
	public void OnTroopConfigurationConfirmResult(TroopConfigurationConfirmResult result, Com.NordeVo.Calls.Dto.CallError error = null)
	{
	}

	public void OnTroopRecruitResult(ITroopConfigSlot slot, TroopConfigurationRecruitResult result)
	{
		// Reaching the maximum count gives a toast, any other non-success a popup, and SUCCESS
		// shows nothing.
		if (result == TroopConfigurationRecruitResult.ERROR_TROOPS_MAX_COUNT_REACHED)
		{
			string message = _localizer.GetLocalizedText("MESSAGE_TROOP_SLOT_MAX_COUNT_REACHED", "Troops max count reached.");
			ToastManager.GetInstance().CreateToast(message);
		}
		else if (result != TroopConfigurationRecruitResult.SUCCESS)
		{
			string title = _localizer.GetLocalizedText("TITLE_SORRY", "Sorry");
			string message = _localizer.GetLocalizedText("ERROR_OCCURED", "Error occured.");
			PopupManager.GetInstance().CreatePopupMessage(title, message);
		}
	}

	public void OnRefreshFillButton ()
	{
		// Handler for the slot's soldiers-count event; skipped when no slot is set or the troop is
		// locked.
		if (null != _slot && _troop.IsLocked == false) {
			_fillTitle.text =  _localizer.GetLocalizedText("BUTTON_FILL_WITH", "FILL WITH") + " " + _slot.MissingSoldiersToFill (_troop.TroopType).ToString ();
			_fillPrice.text = Math.Abs (_troop.RecruitPrice.GetUniqueItemValue () * _slot.MissingSoldiersToFill (_troop.TroopType)).ToString ();
			_fillButton.gameObject.SetActive (_slot.CanFill (_troop.TroopType));
		}
	}

	/// <summary>
	/// Delegates.
	/// </summary>
	public void OnShowPopup()
	{
		// The popup is activated before tweening, since it must be active for the tweens to play.
		_popup.gameObject.SetActive(true);

		if (null != _slot && false == _troop.IsLocked) {
			_fillButton.gameObject.SetActive(_slot.CanFill(_troop.TroopType));
			_fillTitle.text =  _localizer.GetLocalizedText("BUTTON_FILL_WITH", "FILL WITH") + " " + _slot.MissingSoldiersToFill (_troop.TroopType).ToString ();
			_fillPrice.text = Math.Abs (_troop.RecruitPrice.GetUniqueItemValue () * _slot.MissingSoldiersToFill (_troop.TroopType)).ToString ();
		}

		_tweenScale.StopAllCoroutines();
		_tweenAlpha.StopAllCoroutines();
		
		_tweenScale.duration = TWEEN_FORWARD_DURATION;
		_tweenAlpha.duration = TWEEN_FORWARD_DURATION;
		_tweenScale.PlayForward();
		_tweenAlpha.PlayForward();

		// Cancelling first leaves only one pending check, due 0.25 s after the show begins, after
		// the 0.15 s forward tween ends.
		CancelInvoke("OnCheckButtons");
		Invoke("OnCheckButtons", 0.25f);
	}

	/// <summary>
	/// The popup stays active here; OnCompleteTween deactivates it once the reverse play finishes.
	/// </summary>
	public void OnHidePopup()
	{
		_tweenScale.StopAllCoroutines();
		_tweenAlpha.StopAllCoroutines();
		
		_tweenScale.duration = TWEEN_REVERSE_DURATION;
		_tweenAlpha.duration = TWEEN_REVERSE_DURATION;
		_tweenScale.PlayReverse();
		_tweenAlpha.PlayReverse();
		
		CancelInvoke("OnCheckButtons");
	}

	/// <summary>
	/// TweenScale/Alpha Delegates.
	/// </summary>
	public void OnCompleteTween()
	{
		// The scale tween's direction tells a finished hide from a finished show.
		if (_tweenScale.direction == AnimationOrTween.Direction.Reverse)
		{
			_popup.gameObject.SetActive(false);
		}
		else
		{
			CancelInvoke("OnCheckButtons");
			Invoke("OnCheckButtons", 0.25f);
		}
	}

	public void OnCheckButtons()
	{
		// During the main tutorial the tutorial overlay is shown and raised; otherwise it is
		// hidden and the three popup buttons are raised in draw order instead.
		if (TutorialPanel.IsTutorial(TutorialId.TUT_LINEAR_MAIN))
		{
			GetTroopsUI().GetTutorialTransform().gameObject.SetActive(true);
			NGUITools.BringForward(GetTroopsUI().GetTutorialTransform().gameObject);
		}
		else
		{
			GetTroopsUI().GetTutorialTransform().gameObject.SetActive(false);	
			NGUITools.BringForward(_recruitButton.gameObject);
			NGUITools.BringForward(_fillButton.gameObject);
			NGUITools.BringForward(_infoButton.gameObject);
		}
	}

	/// <summary>
	/// Unity method.
	/// </summary>
	// Use this for initialization
	public void Start()
	{
	}

	// Update is called once per frame
	public void Update()
	{
	}

	public void OnDestroy()
	{
		// Unsubscribes the handler added in Awake and clears the manager so this runs once.
		if ( (null != _sectorTroopConfigurationManager) && (null != _sectorTroopConfigurationManager.Slot) ) {
			_sectorTroopConfigurationManager.Slot.RemoveEventListener("EVT_TROOP_CONF_SLOT_SOLDIERS_COUNT_CHANGED", OnRefreshFillButton);
			_sectorTroopConfigurationManager = null;
		}

		// Stops a pending OnCheckButtons from running on a destroyed object.
		CancelInvoke("OnCheckButtons");
	}
}
