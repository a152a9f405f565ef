/*
 * Drives one troop slot widget, showing either a "Locked" subtree with a localized unlock
 * requirement or an "Unlocked" subtree with soldier count, optional maximum, level bar, portrait
 * and a clear or remove button. Every refresh goes through OnSlotChanged. It runs when a slot is
 * assigned, when that slot raises its lock-state or soldier-count event, and on the first Update
 * after each enable. Awake must run first because it caches the child transforms the refresh uses.
 * Clearing asks for confirmation in a yes/no popup, while removing takes one soldier at once.
 */
using UnityEngine;
using SOLDERA.UI;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core;
using Troops;
using SOLDERA.Utility;
using SOLDERA.Tutorial;
using SOLDERA.Map;
using HQ;


public class TroopSlotUI : MonoBehaviour
{
	private Transform root;
	private Transform locked;
	private Transform unlocked;
	private Transform clearButtonUnlocked;
	private Transform removeButtonUnlocked;

	private ITroopConfigSlot troopConfigSlot;
	private bool isInitialized;

	/// <summary>
	/// Cached on first read of _plugin from Plugin.Instance; the localizer and logic provider below
	/// cache the same way through it.
	/// </summary>
	private Plugin __plugin;
	private Plugin _plugin {
		get {
			return (null != __plugin)? __plugin : __plugin = Plugin.Instance;
		}
	}

	private Com.NordeVo.Localization.ILocalizer __localizer;
	private Com.NordeVo.Localization.ILocalizer _localizer {
		get {
			return (null != __localizer)? __localizer : __localizer = _plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
		}
	}

    private ITroopLogicProvider __troopLogicProvider;
    private ITroopLogicProvider _troopLogicProvider {
        get {
            return (null != __troopLogicProvider)? __troopLogicProvider : __troopLogicProvider = _plugin.GetGameActor<ITroopLogicProvider>();
        }
    }

    /// <summary>
    /// -1 means no maximum has been given, which hides the MaxTroops label; OnEnable restores -1,
    /// so SetMaxTroops must be called again after each enable.
    /// </summary>
    private int numberTerritories = -1;

	// Use this for initialization

	public void Awake ()
	{
		root = gameObject.transform;
		
		locked = NGUIUtility.GetInstance ().Find (root, "Locked");
		unlocked = NGUIUtility.GetInstance ().Find (root, "Unlocked");

		clearButtonUnlocked = unlocked.FindChild ("ClearButton");
		removeButtonUnlocked = unlocked.FindChild ("RemoveButton");
	}

	public void Start ()
	{
	}

	public void OnEnable()
	{
		numberTerritories = -1;
	}

	public ITroopConfigSlot GetTroopConfigSlot()
	{
		return troopConfigSlot;
	}

	public void SetTroopConfigSlot (ITroopConfigSlot troopConfigSlot)
	{
		// Detaches from the previous slot so its events no longer refresh this widget once another
		// slot is shown.
		if (this.troopConfigSlot != null)
		{
			this.troopConfigSlot.RemoveEventListener ("EVT_TROOP_CONF_SLOT_LOCK_STATE_CHANGED", OnSlotChanged);
			this.troopConfigSlot.RemoveEventListener ("EVT_TROOP_CONF_SLOT_SOLDIERS_COUNT_CHANGED", OnSlotChanged);
		}

		this.troopConfigSlot = troopConfigSlot;

		if (troopConfigSlot != null)
		{
			troopConfigSlot.AddEventListener ("EVT_TROOP_CONF_SLOT_LOCK_STATE_CHANGED", OnSlotChanged);
			troopConfigSlot.AddEventListener ("EVT_TROOP_CONF_SLOT_SOLDIERS_COUNT_CHANGED", OnSlotChanged);
		}

		// Refreshes at once for the new slot; null is a valid argument because OnSlotChanged never
		// reads its event type.
		OnSlotChanged (null);
	}

    public void SetMaxTroops(int max)
    {
        numberTerritories = max;
    }

	private void OnSlotChanged (string eventType)
	{
		if (troopConfigSlot == null)
			return;

        ITroopConfigurationManager configurator = _troopLogicProvider.TerritoryConfigurator;

		// Both subtrees are hidden first so that exactly one of them is shown again below.
		locked.gameObject.SetActive (false);
		unlocked.gameObject.SetActive (false);

		if (troopConfigSlot.IsLocked)
		{
			locked.gameObject.SetActive (true);

			// Stays null when the territory is neither a hostile zone nor an owned building, so
			// the label then receives null text.
			string unlockConstraint = null;

			if (configurator.Territory.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE)
			{
				// Fallback name used when the transport vehicle, its description or its title is
				// missing.
				string nameTransport = "Transport";

				if ((configurator.TransportVehicle != null) &&
						(configurator.TransportVehicle.Description != null) &&
						(configurator.TransportVehicle.Description.Title != null))
					nameTransport = configurator.TransportVehicle.Description.Title;

				unlockConstraint = _localizer.GetLocalizedText ("TROOP_SLOT_CONSTRAINT_VEHICLE_LEVEL", new string[] { nameTransport, troopConfigSlot.UnlockLevelName }, "{0} level {1}");
			}
            else if (configurator.Territory.TerritoryStateType == TerritoryStateType.BUILDING_OWNED)
			{
				unlockConstraint = _localizer.GetLocalizedText ("TROOP_SLOT_CONSTRAINT_BUILDING_LEVEL", new string[] { troopConfigSlot.UnlockLevelName }, "Building level {0}");
			}

			Transform constraint = NGUIUtility.GetInstance ().Find (locked, "Constraint");
			constraint.GetComponent<UILabel> ().text = unlockConstraint;
		}
		else
		{
			unlocked.gameObject.SetActive (true);

			Transform level = NGUIUtility.GetInstance ().Find (unlocked, "Level");
			Transform count = NGUIUtility.GetInstance ().Find (unlocked, "Count");
            Transform maxTroops = NGUIUtility.GetInstance().Find(unlocked, "MaxTroops");
			Transform portrait = NGUIUtility.GetInstance ().Find (unlocked, "Portrait");
			Transform clearButton = NGUIUtility.GetInstance ().Find (unlocked, "ClearButton");
			// Both buttons start hidden; at most one is shown again below, and only when the slot
			// holds soldiers.
			clearButton.gameObject.SetActive (false);
			Transform removeButton = NGUIUtility.GetInstance ().Find (unlocked, "RemoveButton");
			removeButton.gameObject.SetActive (false);

			ITroopUnit troop = troopConfigSlot.Unit;

			count.GetComponent<UILabel>().text = troop.SoldiersCount.ToString();
            if (maxTroops != null)
            {
                // Shows the maximum only after SetMaxTroops; for example SetMaxTroops(5) gives the
                // fallback text "[000000]/5[-]" if no localization exists.
                if(numberTerritories != -1)
                {
                    maxTroops.gameObject.SetActive(true);
                    maxTroops.GetComponent<UILabel>().text = _localizer.GetLocalizedText("SECTORS_RECRUITMENT_TROOPS_MAX_NUMBER_TROOPS", new string[] { numberTerritories.ToString() }, "[000000]/{0}[-]");
                }
                else
                {
                    maxTroops.gameObject.SetActive(false);
                }
            }

			if (troop.SoldiersCount == 0)
			{
				level.gameObject.SetActive (false);
				portrait.GetComponent<UISprite> ().spriteName = "troop_portrait_empty";
			}
			else
			{
				level.gameObject.SetActive (true);

				// A temporary last addition offers the remove button, which takes one soldier;
				// otherwise the clear button offers to dismiss the troops after confirmation.
				if (troopConfigSlot.IsLastAddedTemporary)
					removeButton.gameObject.SetActive (true);
				else
					clearButton.gameObject.SetActive (true);

                ITroop i;
                // Without a territory configurator the troop's level and portrait come from the
                // sector configurator.
                if(configurator == null)
                {
                    ITroopSectorConfigurationManager confSector = _troopLogicProvider.SectorConfigurator;
                    i = confSector.GetTroop(troop.TroopType);
                }
                else
                {
                    i = configurator.GetTroop(troop.TroopType);
                }
				// The active level is preferred over the base level, and the zero-based index is
				// shifted for the rating bar, so index 2 shows 3.
				int levelIndex = (int) ((i.ActiveLevel != null)?i.ActiveLevel.LevelIndex:i.LevelIndex) + 1;
				level.GetComponent<UIRatingBar>().SetRate(levelIndex);
				portrait.GetComponent<UISprite>().spriteName = i.Description.SecondaryAsset.Id;
			}
		}
		// In the linear main tutorial both buttons stay hidden whatever the slot state; these are
		// the transforms cached in Awake, the same objects as the ones looked up above.
		if(TutorialPanel.IsTutorial (TutorialId.TUT_LINEAR_MAIN))
		{
			clearButtonUnlocked.gameObject.SetActive (false);
			removeButtonUnlocked.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Refreshes once on the first frame after each enable, so changes made while the widget was
	/// disabled are shown; OnDisable clears the flag.
	/// </summary>
	public void Update ()
	{
		if (!isInitialized)
		{
			OnSlotChanged (null);
			isInitialized = true;
		}
	}

	public void OnTouchRemove (Transform transform)
	{
		if (troopConfigSlot == null)
			return;

		troopConfigSlot.RemoveOne ();
	}

	/// <summary>
	/// Does not clear anything itself; the popup's Yes handler, OnTouchYes, performs the clear.
	/// </summary>
	public void OnTouchClear (Transform transform)
	{
		if (troopConfigSlot == null)
			return;

		string title = _localizer.GetLocalizedText ("TITLE_WARNING", "Warning");
		string content = _localizer.GetLocalizedText ("MESSAGE_TROOP_SLOT_CLEAR", "Dismiss existing troops?");
		string labelNo = _localizer.GetLocalizedText ("BUTTON_NO", "NO");
		string labelYes = _localizer.GetLocalizedText ("BUTTON_YES", "YES");

		PopupQuestion popup = PopupManager.GetInstance ().CreatePopupQuestion (title, content, labelNo, labelYes);
		popup.OnNo = OnTouchNo;
		popup.OnYes = OnTouchYes;
	}

	public void OnTouchYes (Popup popup)
	{
		// Clears the slot, whose event listeners then trigger a refresh, and closes the
		// confirmation popup.
		troopConfigSlot.Clear ();
		popup.Hide ();
	}

	public void OnTouchNo (Popup popup)
	{
		popup.Hide ();
	}

	public void OnDisable()
	{
		isInitialized = false;
	}

	public void OnDestroy()
	{
		// Detaches from the slot so it cannot call back into a destroyed widget.
		if (troopConfigSlot != null)
		{
			troopConfigSlot.RemoveEventListener ("EVT_TROOP_CONF_SLOT_LOCK_STATE_CHANGED", OnSlotChanged);
			troopConfigSlot.RemoveEventListener ("EVT_TROOP_CONF_SLOT_SOLDIERS_COUNT_CHANGED", OnSlotChanged);
		}
	}
}
