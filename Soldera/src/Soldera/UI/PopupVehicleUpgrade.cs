/*
 * Fills an upgrade popup for an owned vehicle and passes its button taps on to subscribers. Load
 * reads the vehicle from the popup's data and sets the art, title, captions and upgrade time. It
 * then hands off by vehicle type to one of three property fillers. Each filler compares the shown
 * level with the next one and ends by filling the unlocks grid. Load finally shows either the lock
 * reason or the price, and hides the instant button. Services are fetched from the plugin's game
 * actors through lazily cached properties.
 */
using System;
using UnityEngine;

namespace SOLDERA.UI
{
	/// <summary>
	/// Uses SetTitle, SetMessage and the message widget inherited from PopupMessage for the text
	/// parts of the popup.
	/// </summary>
	public class PopupVehicleUpgrade : PopupMessage
	{
		/// <summary>
		/// Both delegate types take the popup that raised the tap, so one handler can serve several
		/// popups.
		/// </summary>
		public delegate void InstantCallback(Popup popup);
		public delegate void UpgradeCallback(Popup popup);

		/// <summary>
		/// Its UISprite shows the vehicle art; Load sets it from the next level's asset when one
		/// exists.
		/// </summary>
		public Transform vehicleTransform;
		/// <summary>
		/// Layout for ordinary vehicles, filled by OnLoadVehicle, which also hides
		/// transportProperties.
		/// </summary>
		public UIWidget vehicleProperties;
		public UISprite vehicleCapacity;
		public UISprite vehicleProduction;
		public UISprite vehicleExperience;

		/// <summary>
		/// Layout for troop transports, filled by OnLoadTransportVehicle, which hides
		/// vehicleProperties.
		/// </summary>
		public UIWidget transportProperties;
		public UISprite transportCapacity;
		public UISprite transportSlots;
		public UISprite transportExperience;

		/// <summary>
		/// Layout for the RV; each row holds Title and Amount children, and most also hold a Tail
		/// label under Amount for the gain at the next level.
		/// </summary>
		public UIWidget rvProperties;
		public UISprite rvTCStock;
		public UISprite rvCC1Stock;
		public UISprite rvCC2Stock;
		public UISprite rvCC3Stock;
		public UISprite rvExperience;
		public UISprite rvBuildings;

		public UILabel          unlocksLabel;
		public UIWidget         unlocks;
		/// <summary>
		/// Parent of the Price0, Price1 and Price2 rows; it is hidden when the next level is
		/// locked, free or missing.
		/// </summary>
		public UIWidget         prices;

		/// <summary>
		/// Its Title and Time children are written by name in Load.
		/// </summary>
		public UIButton         upgrade;
		public UIButton         instant;
		public InstantCallback  OnInstant;
		public UpgradeCallback  OnUpgrade;

		/// <summary>
		/// Backing fields for the lazy service properties below; they start null and are set on
		/// first access.
		/// </summary>
		private Com.NordeVo.Core.Plugin __plugin;
		private Com.NordeVo.Localization.ILocalizer __localizer;
		private global::HQ.IHQInventoryProvider __hqInventory;
		private global::HQ.IHQShopProvider	__hqShop;
		private Shop.IWalletProvider		__walletProvider;
		private IDateProvider __dates;

		public PopupVehicleUpgrade()
		{
		}

		public override void Awake()
		{
			base.Awake();


		}


		/// <summary>
		/// Each property looks its service up once and reuses the cached value; a null lookup is
		/// not cached, so it is retried on the next access.
		/// </summary>
		private Com.NordeVo.Core.Plugin       _plugin    { get { if (null != __plugin) return __plugin; return __plugin = Com.NordeVo.Core.Plugin.Instance; } }
		private Com.NordeVo.Localization.ILocalizer _localizer { get { if (null != __localizer) return __localizer; return __localizer = _plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer>(); } }
		private global::HQ.IHQInventoryProvider       _hqInventory { get { if (null != __hqInventory) return __hqInventory; return __hqInventory = _plugin.GetGameActor<global::HQ.IHQInventoryProvider>(); } }
		private global::HQ.IHQShopProvider            _hqShop      { get { if (null != __hqShop)      return __hqShop;      return __hqShop      = _plugin.GetGameActor<global::HQ.IHQShopProvider>();      } }
		private Shop.IWalletProvider    _walletProvider { get { if (null != __walletProvider)   return __walletProvider;   return __walletProvider   = _plugin.GetGameActor<Shop.IWalletProvider>(); } }
		private IDateProvider           _dates          { get { if (null != __dates) return __dates; return __dates = _plugin.GetGameActor<IDateProvider>(); } }


		public override void Load()
		{
			base.Load();

			if (GetData() == null)
				return;

			// The popup data must be an IVehicleOwned; any other type throws InvalidCastException
			// at this cast.
			var vehicle = (global::HQ.IVehicleOwned)GetData();
			var currentVehicleLevel = (global::HQ.IVehicleLevel)vehicle.Level;

			// If the current level puts the vehicle out of service, use its active level to prints its stats
			if (vehicle.ActiveLevel != null)
				currentVehicleLevel = (global::HQ.IVehicleLevel)vehicle.ActiveLevel;


			// The stats level's art is the fallback; it is replaced by the next level's art
			// whenever there is an upgrade to show.
			string spriteName = currentVehicleLevel.Description.Asset.Id;


			if (vehicle.HasNextLevel)
				spriteName = vehicle.NextLevel.Description.Asset.Id;

			vehicleTransform.GetComponent<UISprite>().spriteName = spriteName;

			string vehicleTitle = vehicle.Description.Title;
			// LevelIndex is shown one-based: a next level with index 2 gives "3". With no next
			// level the placeholder is filled with an empty string.
			string nextLevelText = vehicle.HasNextLevel ? (vehicle.NextLevel.LevelIndex + 1).ToString() : string.Empty;
			// The key comes with an English template whose {0} and {1} take the title and the
			// level text.
			string title = _localizer.GetLocalizedText("POPUP_VEHICLE_UPGRADE_TITLE", new string[] { vehicleTitle, nextLevelText }, "UPGRADE {0} TO LEVEL {1}");

			SetTitle(title);


			// The caption is found by name under this popup rather than through unlocksLabel, the
			// widget OnLoadUnlocks may hide.
			Transform unlocks = SOLDERA.Utility.NGUIUtility.GetInstance().Find(this.gameObject.transform, "UnlocksLabel");
			unlocks.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("LABEL_UNLOCKS", "Unlocks");


			instant.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("BUTTON_INSTANT", "INSTANT");
			upgrade.transform.FindChild("Title").GetComponent<UILabel>().text = _localizer.GetLocalizedText("BUTTON_UPGRADE", "UPGRADE");

			// The upgrade time is converted from seconds into a TimeSpan and then into a localized
			// string; at max level the Time label is left as it is.
			if (vehicle.HasNextLevel)
				upgrade.transform.FindChild("Time").GetComponentInChildren<UILabel>().text = _dates.GetTimeSpanToLocalizedString(DateUtils.GetSecondsToTimeSpan(vehicle.NextLevel.LevelPrice.TimeInSeconds));


			// When a next level exists, exactly one of the three property layouts is filled, chosen
			// by vehicle type. Each branch also fills the unlocks list.
			if (!vehicle.HasNextLevel)
			{
			}
			else if (vehicle.VehicleType == global::HQ.VehicleType.RV)
				OnLoadRV();
			else if (vehicle.VehicleType == global::HQ.VehicleType.TROOPS_TRANSPORT)
				OnLoadTransportVehicle();
			else
				OnLoadVehicle();
			

			// Three outcomes: a locked next level shows the reason, an open one shows the price,
			// and no next level shows a fixed message.
			if (vehicle.HasNextLevel)
			{
				if (vehicle.NextLevel.IsLocked)
				{
					var constraint = vehicle.NextLevel.LevelPrice.LevelConstraint;
					string constraintMessage = null;

					if (constraint != null)
					{
						if (vehicle.VehicleType == global::HQ.VehicleType.RV)
						{
							// constraint.Index is shown one-based, so an index of 4 asks for level
							// 5.
							nextLevelText = (constraint.Index + 1).ToString();

							constraintMessage = _localizer.GetLocalizedText("POPUP_VEHICLE_RV_CONSTRAINT_REACH_LEVEL", new string[] { nextLevelText }, "You need to reach level {0}.");
						}
						else
						{
							nextLevelText = (constraint.Index + 1).ToString();
							global::HQ.IHQInventoryProvider hQInventory = this._hqInventory;
							// For a non-RV vehicle the message names the owned RV together with
							// the required level, so this path expects an RV in the inventory.
							global::HQ.IVehicleOwned vehicleOwned = hQInventory.GetOwnedVehicle(global::HQ.VehicleType.RV);
							vehicleTitle = vehicleOwned.Description.Title;

							constraintMessage = _localizer.GetLocalizedText("POPUP_VEHICLE_CONSTRAINT_REACH_LEVEL", new string[] { vehicleTitle, nextLevelText }, "You need to reach {0} level {1}.");
						}
					}
					else
					{
						// Without a constraint only a generic locked message, naming this vehicle,
						// can be given.
						vehicleTitle = vehicle.Description.Title;

						constraintMessage = _localizer.GetLocalizedText("POPUP_VEHICLE_CONSTRAINT_UNKNOWN", new string[] { vehicleTitle }, "{0} is locked");
					}

					SetMessage(constraintMessage);


					// The upgrade button and the prices are hidden so a locked level cannot be
					// started from this popup.
					upgrade.gameObject.SetActive(false);
					prices.gameObject.SetActive(false);
				}
				else
				{
					// An open level hides the message area and shows the cost instead.
					OnLoadPrice(vehicle);
					this.message.gameObject.SetActive(false);
				}
			}
			else
			{
				SetMessage("Has no next level.");

				upgrade.gameObject.SetActive(false);
				prices.gameObject.SetActive(false);
			}

			// The instant button ends up hidden on every path through Load, after all other layout
			// changes.
			instant.gameObject.SetActive(false);
		}

		/// <summary>
		/// Fills the RV rows from the shown level against the next level; it reads NextLevel
		/// unguarded, so it must only run when HasNextLevel is true, as Load ensures.
		/// </summary>
		public void OnLoadRV()
		{
			// Re-reads the popup data and applies the same ActiveLevel override as Load, so the
			// stats match the shown level.
			global::HQ.IVehicleOwned vehicle = (global::HQ.IVehicleOwned)GetData ();
			global::HQ.IVehicleLevel vehicleLevel = (global::HQ.IVehicleLevel)vehicle.Level;

			if (vehicle.ActiveLevel != null)
				vehicleLevel = (global::HQ.IVehicleLevel)vehicle.ActiveLevel;

			UILabel tcStockTitle = rvTCStock.transform.FindChild("Title").GetComponent<UILabel>();
			UILabel tcStockValue = rvTCStock.transform.FindChild("Amount").GetComponent<UILabel>();
			UILabel tcStockTail  = tcStockValue.transform.FindChild("Tail").GetComponent<UILabel>();

			UILabel cc1StockTitle = rvCC1Stock.transform.FindChild("Title").GetComponent<UILabel>();
			UILabel cc1StockValue = rvCC1Stock.transform.FindChild("Amount").GetComponent<UILabel>();
			UILabel cc1StockTail  = cc1StockValue.transform.FindChild("Tail").GetComponent<UILabel>();

			UILabel cc2StockTitle = rvCC2Stock.transform.FindChild("Title").GetComponent<UILabel>();
			UILabel cc2StockValue = rvCC2Stock.transform.FindChild("Amount").GetComponent<UILabel>();
			UILabel cc2StockTail  = cc2StockValue.transform.FindChild("Tail").GetComponent<UILabel>();

			UILabel cc3StockTitle = rvCC3Stock.transform.FindChild("Title").GetComponent<UILabel>();
			UILabel cc3StockValue = rvCC3Stock.transform.FindChild("Amount").GetComponent<UILabel>();
			UILabel cc3StockTail  = cc3StockValue.transform.FindChild("Tail").GetComponent<UILabel>();

			UILabel experienceTitle = rvExperience.transform.FindChild("Title").GetComponent<UILabel>();
			UILabel experienceValue = rvExperience.transform.FindChild("Amount").GetComponent<UILabel>();

			UILabel buildingsTitle = rvBuildings.transform.FindChild("Title").GetComponent<UILabel>();
			UILabel buildingsValue = rvBuildings.transform.FindChild("Amount").GetComponent<UILabel>();
			UILabel buildingsTail  = buildingsValue.transform.FindChild("Tail").GetComponent<UILabel>();

			// The tail is next-level stock minus current stock per currency: current troop stock
			// 500 and next 800 give a tail of 300, shown as "+300".
			Shop.Transaction vehicleLevelMaxStock     = vehicleLevel.MaxCurrenciesStock;
			Shop.Transaction vehicleLevelMaxNextStock = vehicle.NextLevel.MaxCurrenciesStock;
			Shop.Transaction vehicleLevelMaxStockTail = vehicleLevelMaxNextStock.Substract (vehicleLevelMaxStock);

			tcStockTitle.text = _localizer.GetLocalizedText ("LABEL_HOLDS_MAX", "Holds Max");
			tcStockValue.text = vehicleLevelMaxStock.GetItemValue (Shop.CurrencyType.TROOP_CURRENCY).ToString ();
			tcStockTail.text  = "+" + vehicleLevelMaxStockTail.GetItemValue (Shop.CurrencyType.TROOP_CURRENCY);

			// A currency the RV cannot hold at all (current 0) hides its whole row; a held
			// currency that does not grow hides only the "+" tail. The same rule repeats for each
			// construction currency below.
			if (vehicleLevelMaxStock.GetItemValue (Shop.CurrencyType.TROOP_CURRENCY) == 0)
				rvTCStock.gameObject.SetActive (false);
			else if (vehicleLevelMaxStockTail.GetItemValue (Shop.CurrencyType.TROOP_CURRENCY) == 0)
				tcStockTail.gameObject.SetActive (false);

			cc1StockTitle.text = _localizer.GetLocalizedText ("LABEL_HOLDS_MAX", "Holds Max");
			cc1StockValue.text = vehicleLevelMaxStock.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_1).ToString ();
			cc1StockTail.text  = "+" + vehicleLevelMaxStockTail.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_1);

			if (vehicleLevelMaxStock.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_1) == 0)
				rvCC1Stock.gameObject.SetActive (false);
			else if (vehicleLevelMaxStockTail.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_1) == 0)
				cc1StockTail.gameObject.SetActive (false);

			cc2StockTitle.text = _localizer.GetLocalizedText ("LABEL_HOLDS_MAX", "Holds Max");
			cc2StockValue.text = vehicleLevelMaxStock.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_2).ToString ();
			cc2StockTail.text  = "+" + vehicleLevelMaxStockTail.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_2);

			if (vehicleLevelMaxStock.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_2) == 0)
				rvCC2Stock.gameObject.SetActive (false);
			else if (vehicleLevelMaxStockTail.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_2) == 0)
				cc2StockTail.gameObject.SetActive (false);

			cc3StockTitle.text = _localizer.GetLocalizedText ("LABEL_HOLDS_MAX", "Holds Max");
			cc3StockValue.text = vehicleLevelMaxStock.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_3).ToString ();
			cc3StockTail.text  = "+" + vehicleLevelMaxStockTail.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_3);

			if (vehicleLevelMaxStock.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_3) == 0)
				rvCC3Stock.gameObject.SetActive (false);
			else if (vehicleLevelMaxStockTail.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_3) == 0)
				cc3StockTail.gameObject.SetActive (false);

			experienceTitle.text = _localizer.GetLocalizedText ("LABEL_XP", "XP");
			// XP is shown only as the gain from the next level, and the row is hidden when that
			// gain is 0.
			experienceValue.text = "+"+vehicle.NextLevel.XpGains;

			if (vehicle.NextLevel.XpGains == 0)
				rvExperience.gameObject.SetActive (false);

			buildingsTitle.text = _localizer.GetLocalizedText ("LABEL_BUILDINGS", "Buildings");

			// Gain in building slots: next-level 12 against 10 gives "+2", and a gain of 0 hides
			// the row. The shown base value comes from the stats level.
			int buildingValueTail = vehicle.NextLevel.BuildingsMaxCount - vehicle.BuildingsMaxCount;

			buildingsValue.text = vehicleLevel.BuildingsMaxCount.ToString ();
			buildingsTail.text  = "+" + buildingValueTail;

			if (buildingValueTail == 0)
				rvBuildings.gameObject.SetActive (false);

			OnLoadUnlocks (vehicle);
		}

		/// <summary>
		/// Shows the transport layout and fills troop capacity, troop slots and XP. Each row shows
		/// the current value plus the gain, and is hidden when nothing is gained.
		/// </summary>
		public void OnLoadTransportVehicle()
		{
			this.vehicleProperties.gameObject.SetActive (false);
			this.transportProperties.gameObject.SetActive (true);

			global::HQ.IVehicleOwned vehicle = (global::HQ.IVehicleOwned)GetData ();
			global::HQ.IVehicleLevel vehicleLevel = (global::HQ.IVehicleLevel)vehicle.Level;

			if (vehicle.ActiveLevel != null)
				vehicleLevel = (global::HQ.IVehicleLevel)vehicle.ActiveLevel;

			UILabel     capacityTitle = transportCapacity.transform.FindChild("Title").GetComponent<UILabel>();
			UILabel     capacityValue = transportCapacity.transform.FindChild("Amount").GetComponent<UILabel>();
			UILabel     capacityTail  = capacityValue.transform.FindChild("Tail").GetComponent<UILabel>();

			UILabel     slotsTitle = transportSlots.transform.FindChild("Title").GetComponent<UILabel>();
			UILabel     slotsValue = transportSlots.transform.FindChild("Amount").GetComponent<UILabel>();
			UILabel     slotsTail  = slotsValue.transform.FindChild("Tail").GetComponent<UILabel>();

			UILabel     experienceTitle  = transportExperience.transform.FindChild("Title").GetComponent<UILabel>();
			UILabel     experienceValue = transportExperience.transform.FindChild("Amount").GetComponent<UILabel>();

			capacityTitle.text = _localizer.GetLocalizedText("LABEL_TROOP_CAPACITY", "Troop Capacity");
			capacityValue.text = vehicleLevel.TroopsMaxCount.ToString ();

			// Next-level 12 against current 10 gives "+2"; a difference of 0 or less hides the
			// whole row, not only the tail.
			int troopsMaxCountTail = vehicle.NextLevel.TroopsMaxCount - vehicleLevel.TroopsMaxCount;

			if (troopsMaxCountTail > 0) 
				capacityTail.text = "+" + troopsMaxCountTail;
			else
				this.transportCapacity.gameObject.SetActive (false);

			slotsTitle.text = _localizer.GetLocalizedText("LABEL_TROOP_SLOTS", "Troop Slots");
			slotsValue.text = vehicleLevel.UnlockedTroopsSlotsCount.ToString ();

			int unlockedTroopsSlotsCountTail = vehicle.NextLevel.UnlockedTroopsSlotsCount - vehicleLevel.UnlockedTroopsSlotsCount;

			if (unlockedTroopsSlotsCountTail > 0)
				slotsTail.text = "+" + unlockedTroopsSlotsCountTail;
			else
				this.transportSlots.gameObject.SetActive (false);

			
			experienceTitle.text = _localizer.GetLocalizedText("LABEL_XP", "XP");
			experienceValue.text = "+"+vehicle.NextLevel.XpGains;

			if (vehicle.NextLevel.XpGains == 0)
				this.transportExperience.gameObject.SetActive (false);

			OnLoadUnlocks (vehicle);
		}

		/// <summary>
		/// Fills capacity, production and XP for an ordinary vehicle. Each of these values is a
		/// transaction expected to carry a single currency, whose icon and amount are shown.
		/// </summary>
		public void OnLoadVehicle()
		{
			this.vehicleProperties.gameObject.SetActive (true);
			this.transportProperties.gameObject.SetActive (false);

			// Both rows start hidden and are shown only when both levels define the value and the
			// gain is nonzero.
			vehicleCapacity.gameObject.SetActive (false);
			vehicleProduction.gameObject.SetActive (false);

			global::HQ.IVehicleOwned vehicle = (global::HQ.IVehicleOwned)GetData ();
			global::HQ.IVehicleLevel vehicleLevel = (global::HQ.IVehicleLevel)vehicle.Level;

			if (vehicle.ActiveLevel != null)
				vehicleLevel = (global::HQ.IVehicleLevel)vehicle.ActiveLevel;

			UILabel     capacityTitle = vehicleCapacity.transform.FindChild("Title").GetComponent<UILabel>();
			UILabel     capacityValue = vehicleCapacity.transform.FindChild("Amount").GetComponent<UILabel>();
			UILabel     capacityTail  = capacityValue.transform.FindChild("Tail").GetComponent<UILabel>();

			UILabel     productionTitle = vehicleProduction.transform.FindChild("Title").GetComponent<UILabel>();
			UILabel     productionValue = vehicleProduction.transform.FindChild("Amount").GetComponent<UILabel>();
			UILabel     productionTail  = productionValue.transform.FindChild("Tail").GetComponent<UILabel>();

			UILabel     experienceTitle  = vehicleExperience.transform.FindChild("Title").GetComponent<UILabel>();
			UILabel     experienceValue = vehicleExperience.transform.FindChild("Amount").GetComponent<UILabel>();



			capacityTitle.text = _localizer.GetLocalizedText("LABEL_HOLDS_MAX", "Holds Max");

			Shop.Transaction vehicleLevelMaxStock     = vehicleLevel.MaxCurrenciesStock;
			Shop.Transaction vehicleLevelMaxNextStock = vehicle.NextLevel.MaxCurrenciesStock;

			// Both transactions must exist; otherwise the row stays hidden and its labels keep
			// their old text.
			if (vehicleLevelMaxStock != null && vehicleLevelMaxNextStock != null) {
				Shop.Transaction vehicleLevelMaxStockTail = vehicleLevelMaxNextStock.Substract (vehicleLevelMaxStock);

				vehicleCapacity.gameObject.SetActive (true);

				// The icon follows the current level's single currency; a type outside these four
				// leaves the sprite name unchanged.
				if (vehicleLevelMaxStock.GetUniqueItemCurrencyType() == Shop.CurrencyType.TROOP_CURRENCY)
					vehicleCapacity.spriteName = "icon_tc";
				else if (vehicleLevelMaxStock.GetUniqueItemCurrencyType() == Shop.CurrencyType.CONSTRUCTION_CURRENCY_1)
					vehicleCapacity.spriteName = "icon_cc1";
				else if (vehicleLevelMaxStock.GetUniqueItemCurrencyType() == Shop.CurrencyType.CONSTRUCTION_CURRENCY_2)
					vehicleCapacity.spriteName = "icon_cc2";
				else if (vehicleLevelMaxStock.GetUniqueItemCurrencyType() == Shop.CurrencyType.CONSTRUCTION_CURRENCY_3)
					vehicleCapacity.spriteName = "icon_cc3";

				// Current 200 and next 350 give "200" with "+150"; a zero gain hides the row again
				// after it was shown.
				capacityValue.text = vehicleLevelMaxStock.GetUniqueItemValue ().ToString ();
				capacityTail.text = "+" + vehicleLevelMaxStockTail.GetUniqueItemValue ().ToString();

				if (vehicleLevelMaxStockTail.GetUniqueItemValue () == 0)
					vehicleCapacity.gameObject.SetActive (false);
			}

			productionTitle.text = _localizer.GetLocalizedText("LABEL_PRODUCTION_PER_HOUR", "Production Per Hour");

			// Production per hour follows the same show, compare and hide steps as capacity above.
			Shop.Transaction versionLevelProduction     = vehicleLevel.ProductionPerHour;
			Shop.Transaction versionLevelProductionNext = vehicle.NextLevel.ProductionPerHour;

			if (versionLevelProduction != null && versionLevelProductionNext != null) {
				Shop.Transaction vehicleLevelProductionTail = versionLevelProductionNext.Substract (versionLevelProduction);

				vehicleProduction.gameObject.SetActive (true);

				if (versionLevelProduction.GetUniqueItemCurrencyType() == Shop.CurrencyType.TROOP_CURRENCY)
					vehicleProduction.spriteName = "icon_tc";
				else if (versionLevelProduction.GetUniqueItemCurrencyType() == Shop.CurrencyType.CONSTRUCTION_CURRENCY_1)
					vehicleProduction.spriteName = "icon_cc1";
				else if (versionLevelProduction.GetUniqueItemCurrencyType() == Shop.CurrencyType.CONSTRUCTION_CURRENCY_2)
					vehicleProduction.spriteName = "icon_cc2";
				else if (versionLevelProduction.GetUniqueItemCurrencyType() == Shop.CurrencyType.CONSTRUCTION_CURRENCY_3)
					vehicleProduction.spriteName = "icon_cc3";

				productionValue.text = versionLevelProduction.GetUniqueItemValue ().ToString ();
				productionTail.text = "+" + vehicleLevelProductionTail.GetUniqueItemValue ().ToString();

				if (vehicleLevelProductionTail.GetUniqueItemValue () == 0)
					vehicleProduction.gameObject.SetActive (false);
			}

			experienceTitle.text = _localizer.GetLocalizedText("LABEL_XP", "XP");
			experienceValue.text = "+"+vehicle.NextLevel.XpGains;

			if (vehicle.NextLevel.XpGains == 0)
				vehicleExperience.gameObject.SetActive (false);

			OnLoadUnlocks (vehicle);
		}

		/// <summary>
		/// Fills up to five fixed slots, Unlock0 to Unlock4, with vehicle types whose maximum count
		/// grows at the next level. The art for each slot comes from the shop's for-sale entry for
		/// that type.
		/// </summary>
		public void OnLoadUnlocks(global::HQ.IVehicleOwned vehicle)
		{
			Transform whatUnlocks0 = unlocks.transform.FindChild("Unlock0");
			Transform whatUnlocks1 = unlocks.transform.FindChild("Unlock1");
			Transform whatUnlocks2 = unlocks.transform.FindChild("Unlock2");
			Transform whatUnlocks3 = unlocks.transform.FindChild("Unlock3");
			Transform whatUnlocks4 = unlocks.transform.FindChild("Unlock4");
			Transform[] unlocksElements = new Transform[]{ whatUnlocks0, whatUnlocks1, whatUnlocks2, whatUnlocks3, whatUnlocks4 };

			// Every slot is hidden first, so slots left over from an earlier load stay hidden.
			whatUnlocks0.gameObject.SetActive (false);
			whatUnlocks1.gameObject.SetActive (false);
			whatUnlocks2.gameObject.SetActive (false);
			whatUnlocks3.gameObject.SetActive (false);
			whatUnlocks4.gameObject.SetActive (false);

			var maxTypeCounts = vehicle.MaxCountsUnlocksInNextLevel;

			if (maxTypeCounts != null && maxTypeCounts.Count != 0) {
				int count = 0;

				// Slots are filled in the dictionary's enumeration order, and any entries after
				// the fifth are dropped.
				foreach (var item in maxTypeCounts) {
					if (count > 4)
						break;

					var vehicleMaxType = item.Key;
					var vehicleMaxCount = item.Value;

					global::HQ.IVehicle nextLevelVehicle = _hqShop.GetVechicleForSale (vehicleMaxType);

					Transform vehicleUnlocks = unlocksElements [count];

					vehicleUnlocks.FindChild ("Item").GetComponent<UISprite> ().spriteName = nextLevelVehicle.Description.Asset.Id;
					// A count of 0 is labelled "New"; any other count n is shown as "xn", e.g.
					// "x3".
					vehicleUnlocks.FindChild ("Amount").GetComponent<UILabel> ().text = vehicleMaxCount == 0 ? "New" : "x" + vehicleMaxCount;
					vehicleUnlocks.gameObject.SetActive (true);


					count += 1;
				}
			}

			// The caption is hidden only when nothing unlocks; otherwise it keeps its current
			// state.
			if (maxTypeCounts == null || maxTypeCounts.Count == 0) {
				this.unlocksLabel.gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// Shows the next level's cost as up to three amounts, one per construction currency; any
		/// currency with a zero amount has its row hidden.
		/// </summary>
		public void OnLoadPrice(global::HQ.IVehicleOwned vehicle)
		{
			// A free level hides the whole price area and skips the per-currency rows.
			if (vehicle.NextLevel.LevelPrice.IsFree) {
				prices.gameObject.SetActive (false);
				return;
			}

			Shop.Transaction  price = vehicle.NextLevel.LevelPrice.Price;
			Transform  price0    = this.prices.transform.FindChild("Price0");
			Transform  price1    = this.prices.transform.FindChild("Price1");
			Transform  price2    = this.prices.transform.FindChild("Price2");

			// Math.Abs drops the sign, so an amount stored as -250 is shown as "250".
			if (price.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_1) != 0)
				price0.FindChild ("Amount").GetComponent<UILabel> ().text = Math.Abs (price.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_1)).ToString ();
			else
				price0.gameObject.SetActive (false);

			if (price.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_2) != 0)
				price1.FindChild ("Amount").GetComponent<UILabel> ().text = Math.Abs (price.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_2)).ToString ();
			else
				price1.gameObject.SetActive (false);

			if (price.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_3) != 0)
				price2.FindChild ("Amount").GetComponent<UILabel> ().text = Math.Abs (price.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_3)).ToString ();
			else
				price2.gameObject.SetActive (false);


		}


		/// <summary>
		/// Writes to the first UILabel found under the instant button, overriding the caption Load
		/// gave it.
		/// </summary>
		public void SetInstant(string instant)
		{
			UILabel label = this.instant.transform.GetComponentInChildren<UILabel>();
			label.text = instant;
		}

		/// <summary>
		/// Uses the first UILabel found among the upgrade button's children, while Load targets the
		/// Title child by name.
		/// </summary>
		public void SetUpgrade(string upgrade)
		{
			UILabel label = this.upgrade.transform.GetComponentInChildren<UILabel>();
			label.text = upgrade;
		}

		/// <summary>
		/// Raises OnInstant with this popup; with no subscriber the tap does nothing.
		/// </summary>
		public void OnTouchInstant(Transform transform)
		{
			if (OnInstant != null)
				OnInstant(this);
		}

		/// <summary>
		/// Raises OnUpgrade with this popup; with no subscriber the tap does nothing.
		/// </summary>
		public void OnTouchUpgrade(Transform transform)
		{
			if (OnUpgrade != null)
				OnUpgrade(this);
		}

		/// <summary>
		/// Clearing both callbacks before the base teardown stops the destroyed popup from keeping
		/// its subscribers reachable.
		/// </summary>
		public override void OnDestroy()
		{
			OnInstant = null;
			OnUpgrade = null;
			base.OnDestroy ();
		}
	}
}
