/*
 * Shows one troop as an item in the troop upgrade list, with its portrait, its rating, whether it
 * is locked, and its upgrade price or state. Awake finds the child parts by name and hides most of
 * them. SetData stores the troop and redraws the item through OnLoad, which turns on only the
 * parts that fit the troop's state. A touch opens an upgrade popup, and that popup's upgrade
 * callback hands the troop and a shared purchase listener to the troop logic service. The services
 * are fetched from Plugin on first use and then cached in fields.
 */
using UnityEngine;
using UI;
using HQ;
using Troops;
using SOLDERA.HQ.Callbak;
using Com.NordeVo.Core;
using SOLDERA.Utility;
using System;
using Shop;

namespace SOLDERA.UI
{
	public class PopupTroopsUpgradeItem : MonoBehaviour
	{
		private Transform root;
		private Transform locked;
		private Transform unlocked;
		private Transform portrait;
		private Transform ratingBar;
		private Transform price;
		private Transform upgrade;
		private Transform message;
		private Transform darkArea;
		private Transform lockPicto;
		/// <summary>
		/// Holds an ITroop under the object type. It is cast back in OnLoad, OnTouch and
		/// OnTouchUpgrade, and passed on unchanged to the popups it opens.
		/// </summary>
		private object data;
		/// <summary>
		/// A single listener is reused for every upgrade request from this item. OnTouchUpgrade
		/// sets its popup and action again before each request, so the listener always acts on the
		/// most recent popup.
		/// </summary>
		private ActionPurchaseListener actionPurchaseListener = new ActionPurchaseListener ();

		/// <summary>
		/// Hides every optional part at startup, so OnLoad only has to switch on the parts for the
		/// troop's current state. The portrait is left visible.
		/// </summary>
		private void Awake ()
		{
			root = gameObject.transform;
			locked = NGUIUtility.GetInstance ().Find (root, "Locked");
			locked.gameObject.SetActive (false);
			unlocked = NGUIUtility.GetInstance ().Find (root, "Unlocked");
			unlocked.gameObject.SetActive (false);
			portrait = NGUIUtility.GetInstance ().Find (root, "Portrait");
			ratingBar = NGUIUtility.GetInstance ().Find (root, "RatingBar");
			ratingBar.gameObject.SetActive (false);
			price = NGUIUtility.GetInstance ().Find (root, "Price");
			price.gameObject.SetActive (false);
			upgrade = NGUIUtility.GetInstance ().Find (root, "Upgrade");
			upgrade.gameObject.SetActive (false);
			message = NGUIUtility.GetInstance ().Find (root, "Message");
			message.gameObject.SetActive (false);
			darkArea = NGUIUtility.GetInstance ().Find (root, "DarkArea");
			darkArea.gameObject.SetActive (false);
			lockPicto = NGUIUtility.GetInstance ().Find (root, "LockPicto");
			lockPicto.gameObject.SetActive (false);
		}

		private Plugin __plugin;

		/// <summary>
		/// Looked up on the first read and stored, so later reads skip Plugin.Instance. The
		/// localizer, troop logic and inventory properties below cache their services the same way,
		/// through this property.
		/// </summary>
		private Plugin _plugin {
			get {
				if (__plugin != null) {
					return __plugin;
				}
				return __plugin = Plugin.Instance;
			}
		}

		private Com.NordeVo.Localization.ILocalizer __localizer;
		private Com.NordeVo.Localization.ILocalizer _localizer {
			get {
				if (__localizer != null) {
					return __localizer;
				}
				return __localizer = _plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer> ();
			}
		}

		private ITroopLogicProvider __troopLogicProvider;

		private ITroopLogicProvider _troopLogicProvider {
			get {
				if (__troopLogicProvider != null) {
					return __troopLogicProvider;
				}
				return __troopLogicProvider = _plugin.GetGameActor<ITroopLogicProvider> ();
			}
		}

		private IHQInventoryProvider __hqInventoryProvider;

		private IHQInventoryProvider _hqInventoryProvider {
			get {
				if (__hqInventoryProvider != null) {
					return __hqInventoryProvider;
				}
				return __hqInventoryProvider = _plugin.GetGameActor<IHQInventoryProvider> ();
			}
		}

		private void Start ()
		{

		}

		public object GetData ()
		{
			return data;
		}

		/// <summary>
		/// Call this only after Awake, because OnLoad uses the transforms found there. Passing null
		/// stores null and leaves the item exactly as Awake left it.
		/// </summary>
		public void SetData (object data)
		{
			this.data = data;
			OnLoad ();
		}

		private void OnLoad ()
		{
			if (GetData () == null) {
				return;
			}

			// Throws InvalidCastException if the stored data is not an ITroop.
			ITroop troop = (ITroop)GetData ();

			UISprite portraitSprite = portrait.GetComponent<UISprite> ();
			if (troop.Type == TroopType.SOLDIER) {
				portraitSprite.spriteName = "troop_portrait_soldier_0";
			} else if (troop.Type == TroopType.ENGINEER) {
				portraitSprite.spriteName = "troop_portrait_engineer_0";
			} else if (troop.Type == TroopType.HUNTER) {
				portraitSprite.spriteName = "troop_portrait_hunter_0";
			} else if (troop.Type == TroopType.BLACKSMITH) {
				portraitSprite.spriteName = "troop_portrait_blacksmith_0";
			} else if (troop.Type == TroopType.LUMBERJACK) {
				portraitSprite.spriteName = "troop_portrait_lumberjack_0";
			} else {
				// Troop types other than these five hide the portrait. Its sprite is still greyed
				// below if the troop is locked.
				portrait.gameObject.SetActive (false);
			}

			ratingBar.gameObject.SetActive (true);
			if (!troop.IsLocked) {
				ratingBar.gameObject.SetActive (true);
				// Uses the active level's index when there is one, otherwise the troop's own
				// index, and adds 1. For example, LevelIndex 2 shows a rating of 3.
				int rating = (troop.ActiveLevel != null ? troop.ActiveLevel.LevelIndex : troop.LevelIndex) + 1;
				ratingBar.GetComponent<UIRatingBar> ().SetRate (rating);

			} else {
				ratingBar.gameObject.SetActive (false);
			}

			// The locked look applies when the troop itself is locked or its next level is locked.
			// The message then names the required level of the highest owned recruitment vehicle.
			if (troop.IsLocked || (troop.HasNextLevel && troop.NextLevel.IsLocked)) {

				darkArea.gameObject.SetActive (false);
				lockPicto.gameObject.SetActive (true);
				locked.gameObject.SetActive (true);
				message.gameObject.SetActive (true);

				portraitSprite.color = Color.gray;

				IVehicleOwned vehicle = _hqInventoryProvider.GetOwnedVehicleAtHighestLevel (VehicleType.TROOPS_RECRUITMENT);
				string nameVehicle = vehicle.Description.Title;

				// Uses the unlock constraint of the troop itself when it is locked, otherwise the
				// constraint of its next level.
				string level = troop.IsLocked ? troop.LevelPrice.LevelConstraint.LevelName : troop.NextLevel.LevelPrice.LevelConstraint.LevelName;
				string text;

				if (troop.IsLocked) {

					// The two texts take their arguments in different orders: the unlock text
					// takes the vehicle name then the level, and the requirement text takes the
					// level then the name, matching their fallback formats.
					text = _localizer.GetLocalizedText ("POPUP_TROOPS_UPGRADE_CONSTRAINT_RECRUITMENT_VEHICLE_LEVEL_UNLOCK_UNIT", new string[] { nameVehicle, level }
					, "Unlock at {0} Level {1}");

				} else {
					
					text = _localizer.GetLocalizedText ("POPUP_TROOPS_UPGRADE_CONSTRAINT_RECRUITMENT_VEHICLE_LEVEL", new string[] { level, nameVehicle }
					, "Level {0} {1} Required");
				}

				message.GetComponent<UILabel> ().text = text;


			} else {

				lockPicto.gameObject.SetActive (false);
				unlocked.gameObject.SetActive (true);

				// While the troop is under construction, only the upgrade marker shows, with no
				// price, even if a next level exists.
				if (troop.IsUnderConstruction) {

					upgrade.gameObject.SetActive (true);

				} else if (troop.HasNextLevel) {

					darkArea.gameObject.SetActive (true);
					price.gameObject.SetActive (true);

					UISprite priceSprite = price.GetComponent<UISprite> ();
					UILabel priceLabel = price.GetComponentInChildren<UILabel> ();

					// The icon follows the single currency type of the next level's price. Any
					// other currency keeps whatever sprite name the prefab had.
					if (troop.NextLevel.LevelPrice.Price.GetUniqueItemCurrencyType () == CurrencyType.TROOP_CURRENCY) {
						priceSprite.spriteName = "icon_tc";
					} else if (troop.NextLevel.LevelPrice.Price.GetUniqueItemCurrencyType () == CurrencyType.CONSTRUCTION_CURRENCY_1) {
						priceSprite.spriteName = "icon_cc1";
					} else if (troop.NextLevel.LevelPrice.Price.GetUniqueItemCurrencyType () == CurrencyType.CONSTRUCTION_CURRENCY_2) {
						priceSprite.spriteName = "icon_cc2";
					} else if (troop.NextLevel.LevelPrice.Price.GetUniqueItemCurrencyType () == CurrencyType.CONSTRUCTION_CURRENCY_3) {
						priceSprite.spriteName = "icon_cc3";
					}
					// Shows the size of the value only, so a price of -500 displays as 500.
					priceLabel.text = Mathf.Abs (troop.NextLevel.LevelPrice.Price.GetUniqueItemValue ()).ToString ();

					if (troop.UpgradableType == global::UI.UpgradableTypeEvent.eUpgradableType.UPGRADABLE_WITH_NEC) {
						priceLabel.color = Color.red;
					} else {
						priceLabel.color = Color.white;
					}

				} else {

					// Neither under construction nor with a next level means the troop is at its
					// top level, so only the max level message shows.
					message.gameObject.SetActive (true);

					string text = _localizer.GetLocalizedText ("POPUP_TROOPS_UPGRADE_CONSTRAINT_RECRUITMENT_VEHICLE_MAX_LEVEL"
					, "Reached Max Level.");

					message.GetComponent<UILabel> ().text = text;
				}
			}

		}

		/// <summary>
		/// Opens nothing in the same cases that OnLoad draws as locked, and also at max level.
		/// Cancelling the popup does nothing here.
		/// </summary>
		public void OnTouch (Transform button)
		{
			ITroop troop = (ITroop)GetData ();
			if (troop.IsLocked || !troop.HasNextLevel || troop.NextLevel.IsLocked) {
				return;
			}

			PopupTroopUpgrade popup = PopupManager.GetInstance ().CreatePopupTroopUpgrade (GetData ());
			popup.OnCancel = OnTouchCancel;
			popup.OnUpgrade = OnTouchUpgrade;
		}

		public void OnTouchCancel (Popup popup)
		{

		}

		/// <summary>
		/// The popup and action must be set on the listener before UpgradeTroopToNextLevel, because
		/// the listener is passed into that call.
		/// </summary>
		public void OnTouchUpgrade (Popup popup)
		{
			actionPurchaseListener.SetPopup (popup);

			ITroopLogicProvider troopLogic = _troopLogicProvider;
			actionPurchaseListener.SetAction (ActionPurchaseListener.Action.UpgradeTroop);
			troopLogic.UpgradeTroopToNextLevel ((ITroop)GetData (), actionPurchaseListener);
		}

		/// <summary>
		/// Opens the info popup whatever the troop's lock state.
		/// </summary>
		public void OnTouchInfo (Transform button)
		{
			PopupTroopInfo popup = PopupManager.GetInstance ().CreatePopupTroopInfo (GetData ());
			popup.OnCancel = OnTouchInfoCancel;
		}

		private void OnTouchInfoCancel (Popup popup)
		{

		}

		/// <summary>
		/// Drops the listener reference when the item is destroyed.
		/// </summary>
		public void OnDestroy ()
		{
			actionPurchaseListener = null;
		}
	}

}
