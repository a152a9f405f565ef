/*
 * Fills an upgrade popup for an owned building passed in as popup data. It sets the next level's
 * sprite and title, and compares current and next-level stats. It then shows either the upgrade
 * price or a message explaining why the upgrade is locked. Load drives the flow: it calls
 * OnLoadProperties, then OnLoadPrice or the lock message depending on the next level's state. The
 * localizer and HQ inventory are fetched lazily through the plugin cached in Awake, so Awake must
 * run before Load. Touch handlers forward to the OnInstant and OnUpgrade delegates, which
 * OnDestroy clears.
 */
using System;
using UnityEngine;
using HQ;
using Level;
using Com.NordeVo;
using Com.NordeVo.Localization;
using SOLDERA.Map;
using SOLDERA.Utility;
using Com.NordeVo.Core;
using Shop;


namespace SOLDERA.UI
{
	public class PopupBuildingUpgrade : PopupMessage
	{
		/// <summary>
		/// Both callbacks receive the popup itself, so a handler can read its data through GetData.
		/// </summary>
		public delegate void InstantCallback (Popup popup);
		public delegate void UpgradeCallback (Popup popup);
		
		public Transform buildingTransform;
		public UIWidget properties;
		public UISprite tcStock, cc1Stock, cc2Stock, cc3Stock;
		public UISprite protectionRadius;
		public UISprite experience;
		public UISprite capacity;
		public UISprite slots;
		public UIWidget prices;

		public UIButton upgrade;
		public UIButton instant;

		public InstantCallback OnInstant;
		public UpgradeCallback OnUpgrade;

		/// <summary>
		/// Cached in Awake; every lazy provider getter below dereferences it.
		/// </summary>
		private Plugin plugin;

		public override void Awake ()
		{
			base.Awake ();
			plugin = Plugin.Instance;
		}

		ILocalizer __localizer;
		ILocalizer _localizer {
			get {
				// Resolves the actor on first access and reuses it afterwards; a null result is
				// looked up again on the next access because the null check repeats.
				return __localizer != null ? __localizer : __localizer = plugin.GetGameActor<ILocalizer> ();
			}
		}

		IHQInventoryProvider __hqInventory;
		IHQInventoryProvider _hqInventory {
			get {
				return __hqInventory != null ? __hqInventory : __hqInventory = plugin.GetGameActor<IHQInventoryProvider> ();
			}
		}

		Shop.IWalletProvider __walletProvider;
		Shop.IWalletProvider _walletProvider {
			get {
				return __walletProvider != null ? __walletProvider : __walletProvider = plugin.GetGameActor<Shop.IWalletProvider> ();
			}
		}


		public override void Load ()
		{
			base.Load ();
			// Without data nothing is filled, and the widgets keep whatever state the prefab had.
			if (GetData () == null) {
				return;
			}

			IBuildingOwned building = (IBuildingOwned)GetData ();

			if (building.HasNextLevel) {
				buildingTransform.GetComponent<UISprite> ().spriteName = building.NextLevel.Description.Asset.Id;

				string title = building.Description.Title;
				// The displayed level is LevelIndex + 1, so a next level with index 2 shows as
				// level 3.
				string level = (building.NextLevel.LevelIndex + 1).ToString ();
				// The building title fills {0} and the level fills {1}, e.g. "UPGRADE Barracks TO
				// LEVEL 3" with the default format.
				string hudTitle = _localizer.GetLocalizedText ("POPUP_BUILDING_UPGRADE_TITLE", new string[] { title, level }, 
				                                               "UPGRADE {0} TO LEVEL {1}");
				SetTitle (hudTitle);
				upgrade.GetComponentInChildren<UILabel> ().text = _localizer.GetLocalizedText ("BUTTON_UPGRADE", "UPGRADE");
				instant.GetComponentInChildren<UILabel> ().text = _localizer.GetLocalizedText ("BUTTON_INSTANT", "INSTANT");
				
				// Stats are filled for both locked and unlocked next levels; only the price area
				// depends on the lock.
				OnLoadProperties ();

				// When locked, the message explains why, and both the upgrade button and the price
				// area are hidden.
				if (building.NextLevel.IsLocked) {

					LevelDataConstraint levelConstraint = 
						building.NextLevel.LevelPrice.LevelConstraint;

					string hudMessage = null;
					// With a level constraint, the message names the owned RV vehicle and the
					// level it must reach, also shown as index + 1. Without one, the lock is
					// reported as the maximum count being reached.
					if (levelConstraint != null) {
						level = (levelConstraint.Index + 1).ToString ();
						IHQInventoryProvider hqInventory = _hqInventory;
						IVehicleOwned vehicle = hqInventory.GetOwnedVehicle (VehicleType.RV);
						title = vehicle.Description.Title;
						hudMessage = _localizer.GetLocalizedText ("POPUP_BUILDING_CONSTRAINT_REACH_LEVEL", new string[] {
							title,
							level
						}, "You need to reach {0} level {1}.");
					} else {
						title = building.Description.Title;
						hudMessage = _localizer.GetLocalizedText ("POPUP_BUILDING_CONSTRAINT_REACHED_MAX_LEVEL", new string[] {
							title
						}, "Maximum count of {0} is reached.");
					}

					SetMessage (hudMessage);
					upgrade.gameObject.SetActive (false);
					prices.gameObject.SetActive (false);
				
				} else {
					OnLoadPrice (building);
					// When unlocked, the price area is shown instead, so the message label is
					// hidden.
					message.gameObject.SetActive (false);
				}

			} else {
				SetMessage ("Has no next level.");
				upgrade.gameObject.SetActive (false);
				prices.gameObject.SetActive (false);
			}

			// The instant button is hidden in every path past the data check, even though its
			// label was set above.
			instant.gameObject.SetActive (false);
		}
		
		/// <summary>
		/// For each stat row, this finds the Title and Amount labels, plus the Tail label nested
		/// under Amount. Amount shows the current value and Tail shows "+gain" toward the next
		/// level. It reads building.NextLevel, so it relies on Load having checked HasNextLevel.
		/// Example: a current troop production of 10 and a next-level production of 15 show "10"
		/// and "+5".
		/// </summary>
		public void OnLoadProperties ()
		{
			IBuildingOwned building = (IBuildingOwned)GetData ();
			
			UILabel _tcLabel = tcStock.transform.FindChild ("Title").GetComponent<UILabel> ();
			UILabel _tcStock = tcStock.transform.FindChild ("Amount").GetComponent<UILabel> ();
			UILabel _tcGains = _tcStock.transform.FindChild ("Tail").GetComponent<UILabel> ();

			UILabel _cc1Label = cc1Stock.transform.FindChild ("Title").GetComponent<UILabel> ();
			UILabel _cc1Stock = cc1Stock.transform.FindChild ("Amount").GetComponent<UILabel> ();
			UILabel _cc1Gains = _cc1Stock.transform.FindChild ("Tail").GetComponent<UILabel> ();

			UILabel _cc2Label = cc2Stock.transform.FindChild ("Title").GetComponent<UILabel> ();
			UILabel _cc2Stock = cc2Stock.transform.FindChild ("Amount").GetComponent<UILabel> ();
			UILabel _cc2Gains = _cc2Stock.transform.FindChild ("Tail").GetComponent<UILabel> ();

			UILabel _cc3Label = cc3Stock.transform.FindChild ("Title").GetComponent<UILabel> ();
			UILabel _cc3Stock = cc3Stock.transform.FindChild ("Amount").GetComponent<UILabel> ();
			UILabel _cc3Gains = _cc3Stock.transform.FindChild ("Tail").GetComponent<UILabel> ();

			UILabel _capacityLabel = capacity.transform.FindChild ("Title").GetComponent<UILabel> ();
			UILabel _capacityCount = capacity.transform.FindChild ("Amount").GetComponent<UILabel> ();
			UILabel _capacityGains = _capacityCount.transform.FindChild ("Tail").GetComponent<UILabel> ();

			UILabel _slotsLabel = slots.transform.FindChild ("Title").GetComponent<UILabel> ();
			UILabel _slotsCount = slots.transform.FindChild ("Amount").GetComponent<UILabel> ();
			UILabel _slotsGains = _slotsCount.transform.FindChild ("Tail").GetComponent<UILabel> ();

			UILabel _protectionRadiusLabel = protectionRadius.transform.FindChild ("Title").GetComponent<UILabel> ();
			UILabel _protectionRadiusCount = protectionRadius.transform.FindChild ("Amount").GetComponent<UILabel> ();
			UILabel _protectionRadiusGains = _protectionRadiusCount.transform.FindChild ("Tail").GetComponent<UILabel> ();

			UILabel _experienceLabel = experience.transform.FindChild ("Title").GetComponent<UILabel> ();
			UILabel _experienceRequirement = experience.transform.FindChild ("Amount").GetComponent<UILabel> ();

			Transaction prodsCurr = building.ProductionPerHour;
			Transaction prodsNext = building.NextLevel.ProductionPerHour;
			// The gain is computed per currency as next minus current.
			Transaction prodsGain = prodsNext.Substract (prodsCurr); // Prod gain.

			_tcLabel.text = _localizer.GetLocalizedText ("LABEL_PRODUCTION_PER_HOUR", "Production Per Hour");
			_tcStock.text = prodsCurr.GetItemValue (CurrencyType.TROOP_CURRENCY).ToString ();
			_tcGains.text = "+" + prodsGain.GetItemValue (CurrencyType.TROOP_CURRENCY).ToString ();

			// A production row is hidden entirely when the current value is zero, even if the next
			// level would produce that currency. Otherwise only the Tail is hidden when the gain
			// is zero.
			if (prodsCurr.GetItemValue (CurrencyType.TROOP_CURRENCY) == 0) {
				tcStock.gameObject.SetActive (false);
			} else if (prodsGain.GetItemValue (CurrencyType.TROOP_CURRENCY) == 0) {
				_tcGains.gameObject.SetActive (false);
			}

			_cc1Label.text = _localizer.GetLocalizedText ("LABEL_PRODUCTION_PER_HOUR", "Production Per Hour");
			_cc1Stock.text = prodsCurr.GetItemValue (CurrencyType.CONSTRUCTION_CURRENCY_1).ToString ();
			_cc1Gains.text = "+" + prodsGain.GetItemValue (CurrencyType.CONSTRUCTION_CURRENCY_1).ToString ();

			if (prodsCurr.GetItemValue (CurrencyType.CONSTRUCTION_CURRENCY_1) == 0) {
				cc1Stock.gameObject.SetActive (false);
			} else if (prodsGain.GetItemValue (CurrencyType.CONSTRUCTION_CURRENCY_1) == 0) {
				_cc1Gains.gameObject.SetActive (false);
			}

			_cc2Label.text = _localizer.GetLocalizedText ("LABEL_PRODUCTION_PER_HOUR", "Production Per Hour");
			_cc2Stock.text = prodsCurr.GetItemValue (CurrencyType.CONSTRUCTION_CURRENCY_2).ToString ();
			_cc2Gains.text = "+" + prodsGain.GetItemValue (CurrencyType.CONSTRUCTION_CURRENCY_2).ToString ();

			if (prodsCurr.GetItemValue (CurrencyType.CONSTRUCTION_CURRENCY_2) == 0) {
				cc2Stock.gameObject.SetActive (false);
			} else if (prodsGain.GetItemValue (CurrencyType.CONSTRUCTION_CURRENCY_2) == 0) {
				_cc2Gains.gameObject.SetActive (false);
			}

			_cc3Label.text = _localizer.GetLocalizedText ("LABEL_PRODUCTION_PER_HOUR", "Production Per Hour");
			_cc3Stock.text = prodsCurr.GetItemValue (CurrencyType.CONSTRUCTION_CURRENCY_3).ToString ();
			_cc3Gains.text = "+" + prodsGain.GetItemValue (CurrencyType.CONSTRUCTION_CURRENCY_3).ToString ();

			if (prodsCurr.GetItemValue (CurrencyType.CONSTRUCTION_CURRENCY_3) == 0) {
				cc3Stock.gameObject.SetActive (false);
			} else if (prodsGain.GetItemValue (CurrencyType.CONSTRUCTION_CURRENCY_3) == 0) {
				_cc3Gains.gameObject.SetActive (false);
			}
			
			_capacityLabel.text = _localizer.GetLocalizedText ("LABEL_TROOP_CAPACITY", "Troop Capacity");
			int capacityCurr = building.TroopsMaxCount;
			int capacityNext = building.NextLevel.TroopsMaxCount;
			int capacityGain = capacityNext - capacityCurr;
			_capacityCount.text = capacityCurr.ToString ();
			_capacityGains.text = "+" + capacityGain.ToString ();

			// Capacity, slots and protection radius rows are always shown; only their Tail is
			// hidden on zero gain.
			if (capacityGain == 0) {
				_capacityGains.gameObject.SetActive (false);
			}
			
			_slotsLabel.text = _localizer.GetLocalizedText ("LABEL_TROOP_SLOTS", "Troop Slots");
			int slotCurr = building.UnlockedTroopsSlotsCount;
			int slotNext = building.NextLevel.UnlockedTroopsSlotsCount;
			int slotGain = slotNext - slotCurr;
			_slotsCount.text = slotCurr.ToString ();
			_slotsGains.text = "+" + slotGain.ToString ();
			if (slotGain == 0) {
				_slotsGains.gameObject.SetActive (false);
			}
			
			_protectionRadiusLabel.text = _localizer.GetLocalizedText ("LABEL_PROTECTION_RADIUS", "Protection Radius");
			int protectionRadiusCurr = building.ProtectionRadius;
			int protectionRadiusNext = building.NextLevel.ProtectionRadius;
			int protectionRadiusGain = protectionRadiusNext - protectionRadiusCurr;
			_protectionRadiusCount.text = protectionRadiusCurr.ToString ();
			_protectionRadiusGains.text = "+" + protectionRadiusGain.ToString ();
			if (protectionRadiusGain == 0) {
				_protectionRadiusGains.gameObject.SetActive (false);
			}
			
			_experienceLabel.text = _localizer.GetLocalizedText ("LABEL_XP", "XP");
			// XP shows only the next level's gain, with no current value, and the whole row is
			// hidden when that gain is zero.
			_experienceRequirement.text = "+" + building.NextLevel.XpGains.ToString ();
			if (building.NextLevel.XpGains == 0) {
				experience.gameObject.SetActive (false);
			}
		}
		
		/// <summary>
		/// A free level hides the whole price area. Otherwise slots Price0, Price1 and Price2 show
		/// construction currencies 1, 2 and 3, and each slot is hidden when its amount is zero.
		/// Math.Abs drops any sign, so a stored amount of -300 displays as 300.
		/// </summary>
		public void OnLoadPrice (IBuildingOwned building)
		{
			if (building.NextLevel.LevelPrice.IsFree) {
				prices.gameObject.SetActive (false);
				return;
			}

			Transaction price = building.NextLevel.LevelPrice.Price;
			Transform _tcLabel = prices.transform.FindChild ("Price0");
			Transform _ccLabel1 = prices.transform.FindChild ("Price1");
			Transform _ccLabel2 = prices.transform.FindChild ("Price2");
		
			if (price.GetItemValue (CurrencyType.CONSTRUCTION_CURRENCY_1) != 0) {
				_tcLabel.FindChild ("Amount").GetComponent<UILabel> ().text = Math.Abs (price.GetItemValue (CurrencyType.CONSTRUCTION_CURRENCY_1)).ToString ();

			} else {
				_tcLabel.gameObject.SetActive (false);
			}
			
			if (price.GetItemValue (CurrencyType.CONSTRUCTION_CURRENCY_2) != 0) {
				_ccLabel1.FindChild ("Amount").GetComponent<UILabel> ().text = Math.Abs (price.GetItemValue (CurrencyType.CONSTRUCTION_CURRENCY_2)).ToString ();
			} else {
				_ccLabel1.gameObject.SetActive (false);
			}
			
			if (price.GetItemValue (CurrencyType.CONSTRUCTION_CURRENCY_3) != 0) {
				_ccLabel2.FindChild ("Amount").GetComponent<UILabel> ().text = Math.Abs (price.GetItemValue (CurrencyType.CONSTRUCTION_CURRENCY_3)).ToString ();
			} else {
				_ccLabel2.gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// Load writes these button labels itself, so SetInstant and SetUpgrade only take effect
		/// when called after Load.
		/// </summary>
		public void SetInstant (string instant)
		{
			UILabel label = this.instant.transform.GetComponentInChildren<UILabel> ();
			label.text = instant;
		}
		
		public void SetUpgrade (string upgrade)
		{
			UILabel label = this.upgrade.transform.GetComponentInChildren<UILabel> ();
			label.text = upgrade;
		}

		/// <summary>
		/// Each touch handler invokes its delegate with this popup when one is set; the popup is
		/// not hidden here.
		/// </summary>
		public void OnTouchInstant (Transform transform)
		{
			if (OnInstant != null) {
				OnInstant (this);
			}
		}
		
		public void OnTouchUpgrade (Transform transform)
		{
			if (OnUpgrade != null) {
				OnUpgrade (this);
			}
		}

		public override void OnDestroy ()
		{
			// The delegates are cleared before base teardown so the destroyed popup no longer
			// holds references to its subscribers.
			OnInstant = null;
			OnUpgrade = null;
			base.OnDestroy ();
		}
	}
}
