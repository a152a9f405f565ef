/*
 * Drives the widgets drawn over one headquarters grid tile: the vehicle sprite and faction blazon,
 * a move arrow, a title with level, a production bubble, one progress box shared by travel,
 * construction and troop upgrades, an upgrade marker and bubble, and Ok/Cancel buttons for placing
 * a newly bought vehicle. Awake caches the game providers and child widgets and hides the optional
 * ones. SetParent binds the tile and its state callback, and SetVehicle binds the vehicle and
 * subscribes to its events, so SetParent should come first if the grid coordinate and the buy-mode
 * check are to apply. After that, vehicle, troop and faction events and once-a-second countdown
 * ticks update the widgets, and they reload the HQUI contextual menu when that menu is showing
 * this tile. OnAdjustDepths orders widget depths by grid position, and OnDestroy removes the
 * listeners and the tile callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Troops;
using System;
using Com.NordeVo.Localization;
using HQ;
using SOLDERA.Tile;
using SOLDERA.Timer;
using SOLDERA.Utility;
using SOLDERA.Primitive;
using Index = SOLDERA.Primitive.Index;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Shop;
using Faction;
using SOLDERA.HQ.Callbak;

namespace SOLDERA.HQ
{
	using Tile = SOLDERA.Tile.Tile;

	public class HQTileUI : MonoBehaviour
	{
		/// <summary>
		/// Cached in Awake; every provider below is fetched from it as a game actor.
		/// </summary>
		private Plugin plugin;
		private Transform root;
		/// <summary>
		/// Set only by SetParent, so it stays null until this UI is attached under a tile; several
		/// methods check for that.
		/// </summary>
		private Tile tile;
		/// <summary>
		/// Holds either a vehicle offered for sale (buy mode) or an owned vehicle. Event
		/// subscriptions are made only when it is an IVehicleOwned.
		/// </summary>
		private IVehicle vehicle;

		private Transform vehicleTransform;
		private UISprite vehicleSprite;
		private UIWidget blazonWidget;

		private Transform arrowTransform;

		/// <summary>
		/// Production bubble, shown when there is production to collect; touching it starts a
		/// collection.
		/// </summary>
		private Transform bubbleTransform;

		/// <summary>
		/// Shared progress box. Travel, vehicle construction and troop upgrade all draw into the
		/// same icon, label and bar, so only one of them is shown at a time.
		/// </summary>
		private Transform progressTransform;
		private UISprite progressBox;
		private UISprite progressIcon;

		private Transform progressBarTransform;
		private UILabel progressBarLabel;
		private UIProgressBar progressBar;
		
		private Transform titleTransform;
		private UILabel titleLabel;
		
		private Transform levelTransform;
		private UILabel levelLabel;

		/// <summary>
		/// Ok and Cancel confirm or abandon the placement of a vehicle being bought.
		/// </summary>
		private Transform okTransform;
		private Transform cancelTransform;

		private HQUI hqUI;

		private UIBumper bumper;

		/// <summary>
		/// Small marker on the vehicle sprite that is shown only for the UPGRADABLE state (see
		/// ChangeUpgradableType).
		/// </summary>
		private UISprite upgradable;
		/// <summary>
		/// Bubble used only by troop-recruitment vehicles; it is shown while at least one troop can
		/// be upgraded and is not already upgrading.
		/// </summary>
		private GameObject bubbleUpgradableTroop;
		
		private ITroopLogicProvider troopsProvider;
		private IHQInventoryProvider hqInventoryProvider;
		private IHQShopProvider hqShopProvider;
		private ILocalizer localizer;
		private IDateProvider dates;
		private IFactionsProvider factionsProvider;
		/// <summary>
		/// Created on first need by SetVehicle for faction vehicles, then reused.
		/// </summary>
		private UIBlazon factionVehicleBlazon;

		/// <summary>
		/// One listener reused for every purchase; OnTouchOk sets its OnResult callback before each
		/// purchase request.
		/// </summary>
		private ActionPurchaseListener actionPurchaseListener  = new ActionPurchaseListener();
	
		/// <summary>
		/// Sprite names for the progress box background: blue while travelling, green otherwise.
		/// </summary>
		private string ICON_BG_TRAVEL = "round_rectangle_blue_light";
		private string ICON_BG_DEFAULT = "round_rectangle_green";

		/// <summary>
		/// Progress icon sprite names, chosen by activity (travel, construction, upgrade, troop
		/// upgrade).
		/// </summary>
		private string ICON_TRAVEL_SCOUT = "icon_mini_movingscout";
		private string ICON_TRAVEL_TROOP = "icon_mini_movingtroops";

		private string ICON_CONSTRUCTION = "icon_construction";
		private string ICON_UPGRADE = "icon_upgrade";

		private string ICON_TROOP = "icon_troop";

		public void Awake()
		{
			// Caches every provider and child widget and hides the optional parts. It looks
			// children up by fixed names, so renaming a child in the prefab breaks this method.
			plugin = Plugin.Instance;

			dates = plugin.GetGameActor<IDateProvider>();

			troopsProvider = plugin.GetGameActor<ITroopLogicProvider>();
			hqInventoryProvider = plugin.GetGameActor<IHQInventoryProvider>();
			hqShopProvider = plugin.GetGameActor<IHQShopProvider>();
			localizer = plugin.GetGameActor<ILocalizer>();
			factionsProvider = plugin.GetGameActor<IFactionsProvider>();

			root = transform;
			vehicleTransform = root.FindChild("Vehicle");
			vehicleSprite = vehicleTransform.GetComponent<UISprite>();
			bumper = vehicleTransform.GetComponent<UIBumper>();
			blazonWidget = vehicleTransform.FindChild("Blazon").GetComponent<UIWidget>();

			arrowTransform = root.FindChild("Arrow");
			arrowTransform.gameObject.SetActive(false);

			bubbleTransform = root.FindChild("Bubble");
			bubbleTransform .gameObject.SetActive(false);

			progressTransform = root.FindChild("Progress");
			Transform boxTransform = progressTransform.FindChild("Box");
			progressBox = boxTransform.GetComponent<UISprite>();
			progressIcon =  boxTransform.FindChild("Icon").GetComponent<UISprite>();
			progressTransform.gameObject.SetActive(false);

			progressBarTransform = progressTransform.FindChild("ProgressBar");
			progressBarLabel = progressBarTransform.FindChild("Label").GetComponent<UILabel>();
			progressBar = progressBarTransform.GetComponent<UIProgressBar>();
			
			titleTransform = root.FindChild("Title");
			titleLabel = titleTransform.GetComponent<UILabel>();

			levelTransform = titleTransform.FindChild("Level");
			levelLabel = levelTransform.GetComponent<UILabel>();
			titleTransform.gameObject.SetActive(false);

			upgradable = vehicleTransform.FindChild("Upgradable").GetComponent<UISprite>();
			// Cleared so that no upgrade marker shows until ChangeUpgradableType sets one.
			upgradable.spriteName = string.Empty;

			bubbleUpgradableTroop = root.FindChild("BubbleUpgradable").gameObject;
			UILabel bubbleUpgradableTroopLabel = bubbleUpgradableTroop.transform.FindChild("Label").GetComponent<UILabel>();
			bubbleUpgradableTroopLabel.text = localizer.GetLocalizedText("BUTTON_UPGRADE", "UPGRADE");
			bubbleUpgradableTroop.SetActive(false);
			
			// Has to run before the GetHQUI() calls below, which read this field.
			hqUI = FindObjectOfType(typeof(HQUI)) as HQUI;

			okTransform = root.FindChild("Ok");
			cancelTransform = root.FindChild("Cancel");

			// Buy buttons start hidden; the buy flow shows them elsewhere, and OnResult or
			// OnTouchCancel hide them again.
			ShowBuyButtons(false);

			// These widgets scale with the tile layer, so they keep a readable size when the layer
			// zooms.
			okTransform.GetComponent<UIProportionalScale>().follow = GetHQUI().GetTileLayer();
			cancelTransform.GetComponent<UIProportionalScale>().follow = GetHQUI().GetTileLayer();
			bubbleTransform.GetComponent<UIProportionalScale>().follow = GetHQUI().GetTileLayer();

			progressTransform.GetComponent<UIProportionalScale>().follow = GetHQUI().GetTileLayer();
			titleTransform.GetComponent<UIProportionalScale>().follow = GetHQUI().GetTileLayer();
		}

		public void Start()
		{
			// Start and OnEnable both recompute depths; until SetParent has run, OnAdjustDepths
			// returns at once.
			OnAdjustDepths();
		}

		public void OnEnable()
		{
			OnAdjustDepths();
		}
	
		public void Update()
		{
		
		}

		/// <summary>
		/// Gives each tile's widgets NGUI depths from its grid position, so overlapping tiles draw
		/// in a stable order. A tile in the Move state gets the fixed on-top depth instead.
		/// </summary>
		public void OnAdjustDepths()
		{
			if (GetTile() == null)
			{
				return;
			}

			Index index = GetTile().GetIndex();

			// Converts the centred grid index into one counted from the top-left. Example: a 10x10
			// layer and index (column -2, row 3) give column 5 + -2 = 3 and row 5 - 3 = 2.
			Index indexFromTopLeftOrigin = Index.Zero();
			indexFromTopLeftOrigin.column  = GetTile().GetTileLayer().GetColumns() / 2 + index.column;
			indexFromTopLeftOrigin.row = GetTile().GetTileLayer().GetRows() / 2 -index.row;
			
			// Row-major slot, plus 1. In the example above, 2 * 10 + 3 + 1 = 24. A higher column
			// or a lower row gives a larger offset and so higher depths.
			int depthOffset = (indexFromTopLeftOrigin.row) * GetTile().GetTileLayer().GetColumns() + indexFromTopLeftOrigin.column + 1;
			
			// The tile's own widgets always get the base tile depth; only this overlay's depths
			// depend on position.
			NGUIUtility.GetInstance().NormalizeWidgetDepths(GetTile().gameObject, ZZConstants.DEPTH_HQ_TILE);

			if (GetTile().GetState() == Tile.State.Move)
			{
				NGUIUtility.GetInstance().NormalizeWidgetDepths(gameObject, ZZConstants.DEPTH_HQ_TILE_ON_TOP);
			}
			else
			{
				// Each part gets its own base constant plus the same offset times
				// DEPTH_HQ_TILE_OFFSET. Which part draws over which therefore depends on those
				// constants and on that step.
				int depth  = ZZConstants.DEPTH_HQ_TILE + depthOffset * ZZConstants.DEPTH_HQ_TILE_OFFSET;
				NGUIUtility.GetInstance().NormalizeWidgetDepths(gameObject, depth);

				depth = ZZConstants.DEPTH_HQ_TILE_PROGRESS + depthOffset * ZZConstants.DEPTH_HQ_TILE_OFFSET;
				NGUIUtility.GetInstance().NormalizeWidgetDepths(progressTransform.gameObject, depth);

				depth = ZZConstants.DEPTH_HQ_TILE_TITLE + depthOffset * ZZConstants.DEPTH_HQ_TILE_OFFSET;
				NGUIUtility.GetInstance().NormalizeWidgetDepths(titleTransform.gameObject, depth);

				depth = ZZConstants.DEPTH_HQ_TILE_LEVEL + depthOffset * ZZConstants.DEPTH_HQ_TILE_OFFSET;
				NGUIUtility.GetInstance().NormalizeWidgetDepths(levelTransform.gameObject, depth);

				depth = ZZConstants.DEPTH_HQ_TILE_BUBBLE + depthOffset * ZZConstants.DEPTH_HQ_TILE_OFFSET;
				NGUIUtility.GetInstance().NormalizeWidgetDepths(bubbleTransform.gameObject, depth);

				depth = ZZConstants.DEPTH_HQ_TILE_BUTTON + depthOffset * ZZConstants.DEPTH_HQ_TILE_OFFSET;
				// Ok and Cancel share one depth.
				NGUIUtility.GetInstance().NormalizeWidgetDepths(okTransform.gameObject, depth);
				NGUIUtility.GetInstance().NormalizeWidgetDepths(cancelTransform.gameObject, depth);
			}
		}

		public Transform GetParent()
		{
			return root.parent;
		}
		/// <summary>
		/// Binds this UI to the tile under the new parent. The tile has a single OnStateChange
		/// callback, so this assignment replaces any earlier one. Assumes the parent carries a Tile
		/// component.
		/// </summary>
		public void SetParent(Transform parent)
		{
			root.parent = parent;
			tile = parent.GetComponent<Tile>();
			tile.OnStateChange = OnStateChange;
		}

		/// <summary>
		/// The arrow shows in any state other than Normal, but only on a movable tile. The title
		/// and depths are then refreshed, since Move and Select change both.
		/// </summary>
		public void OnStateChange(Tile tile)
		{
			if (tile.GetState() == Tile.State.Normal)
			{
				arrowTransform.gameObject.SetActive(false);
			}
			else
			{
				arrowTransform.gameObject.SetActive(true);
			}

			if (!tile.IsMovable())
			{
				arrowTransform.gameObject.SetActive(false);
			}

			OnUpdateTitle(tile);

			OnAdjustDepths();
		}

		/// <summary>
		/// The title and level are shown only for an owned vehicle in Normal mode and Select state;
		/// in every other case they are hidden. The level name comes from ActiveLevel when it is
		/// set and from Level otherwise, formatted through a localized string that falls back to
		/// "lvl. {0}".
		/// </summary>
		public void OnUpdateTitle(Tile tile)
		{
			if (tile == null)
			{
				return;
			}

			if (tile.GetMode() == Tile.Mode.Normal && tile.GetState() == Tile.State.Select)
			{
				IVehicleOwned vehicleOwned = GetVehicle() as IVehicleOwned;

				if (vehicleOwned != null)
				{
					titleTransform.gameObject.SetActive(true);
					titleLabel.text = vehicle.Description.Title;

					string levelString = vehicleOwned.ActiveLevel!=null ? vehicleOwned.ActiveLevel.LevelName : vehicleOwned.Level.LevelName;
					levelLabel.text = localizer.GetLocalizedText("HQ_TILE_VEHICLE_LEVEL", new string[] { levelString }, "lvl. {0}");
				}
				else
				{
					titleTransform.gameObject.SetActive(false);
				}
			}
			else
			{
				titleTransform.gameObject.SetActive(false);
			}
		}

		public HQUI GetHQUI()
		{
			return hqUI;
		}

		public Transform GetBubble()
		{
			return bubbleTransform;
		}

		public Transform GetOk()
		{
			return okTransform;
		}

		public Vector3 GetPosition()
		{
			return root.localPosition;
		}
		public void SetPosition(Vector3 position)
		{
			root.localPosition = position;
		}

		public Tile GetTile()
		{
			return tile;
		}

		public float GetScale()
		{
			return root.localScale.x;
		}
		/// <summary>
		/// Applies the same factor to all three axes; GetScale reads x back, which relies on
		/// uniform scaling.
		/// </summary>
		public void SetScale(float scale)
		{
			Vector3 scaleVector = new Vector3();
			scaleVector.x = scale;
			scaleVector.y = scale;
			scaleVector.z = scale;

			root.localScale = scaleVector;
		}
		
		public void Bump()
		{
			if (bumper != null)
			{
				bumper.Bump();
			}
		}

		public IVehicle GetVehicle()
		{
			return vehicle;
		}
		/// <summary>
		/// Shows the vehicle sprite. For an owned vehicle it also subscribes to its construction,
		/// travel, troop, level, production and upgradability events, copies the tile index into
		/// GridCoord if a tile is bound, and calls OnProductionToCollectChanged once so the bubble
		/// shows the current state without waiting for an event.
		/// </summary>
		public void SetVehicle(IVehicle vehicle)
		{
			this.vehicle = vehicle;
			vehicleSprite.spriteName = vehicle.Description.Asset.Id;
			
			IVehicleOwned vehicleOwned = vehicle as IVehicleOwned;
			if (vehicleOwned != null)
			{
				if (vehicleOwned.VehicleType == VehicleType.FACTION)
				{
					if (factionVehicleBlazon == null)
					{
						// The blazon prefab is instantiated only once per tile UI and kept under
						// the blazon widget. Later calls just refresh its data.
						GameObject blazonGameObject = Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject;
						blazonGameObject.transform.parent = blazonWidget.transform;
						factionVehicleBlazon = blazonGameObject.GetComponent<UIBlazon>();
					}
					factionVehicleBlazon.SetData(null);
					// Lets faction changes refresh the blazon; OnDestroy removes this listener.
					factionsProvider.AddEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdate);
				}

				// Each Add*Listeners method unsubscribes first, so calling it again does not stack
				// handlers.
				AddConstructionListeners();
				AddTravelListeners();
				AddTroopsUpgradeListeners();

				ChangeUpgradableType(vehicleOwned);

				vehicleOwned.AddEventListener("EVT_HQ_VEHICLE_ACTIVE_LEVEL_CHANGED", OnLevelChanged);
				vehicleOwned.AddEventListener("EVT_HQ_VEHICLE_PRODUCTION_TO_COLLECT_CHANGED", OnProductionToCollectChanged);
				vehicleOwned.AddEventListener("EVT_HQ_VEHICLE_ACCELERATION_PRICE_CHANGED", OnAccelerationPriceChanged);
				vehicleOwned.AddEventListener("EVT_HQ_VEHICLE_COLLECTABILITY_CHANGED", OnCollectabilityChanged);
				vehicleOwned.AddEventListener("EVT_HQ_VEHICLE_PRODUCTION_COLLECTED", OnCollectProduction);
				vehicleOwned.AddEventListener("EVT_CHANGE_UPGRADABLE_TYPE", OnChangeUpgradableType);

				if (GetTile() != null)
				{
					vehicleOwned.GridCoord = GetTile().GetIndex();
				}

				OnProductionToCollectChanged(vehicleOwned);
			}
		}

		/// <summary>
		/// Unsubscribes first, so repeated calls do not stack handlers. If the vehicle is already
		/// under construction (for example after loading), it starts the progress display at once
		/// instead of waiting for a start event.
		/// </summary>
		public void AddConstructionListeners()
		{
			RemoveConstructionListeners();

			IVehicleOwned vehicleOwned = GetVehicle() as IVehicleOwned;
			if (vehicleOwned != null)
			{
				vehicleOwned.AddEventListener("EVT_HQ_VEHICLE_CONSTRUCTION_STARTED", OnConstructionStarted);
				vehicleOwned.AddEventListener("EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED", OnConstructionFinished);
				vehicleOwned.AddEventListener("EVT_HQ_VEHICLE_CONSTRUCTION_CANCELLED", OnConstructionCancelled);

				// start running countdown
				if (vehicleOwned.IsUnderConstruction && vehicleOwned.Countdown != null)
				{
					OnConstructionStarted(vehicleOwned);
				}
			}
		}
		/// <summary>
		/// Works on the vehicle currently held, so it must run before the vehicle field is
		/// replaced.
		/// </summary>
		public void RemoveConstructionListeners()
		{
			IVehicleOwned vehicleOwned = GetVehicle() as IVehicleOwned;
			if (vehicleOwned != null)
			{
				vehicleOwned.RemoveEventListener("EVT_HQ_VEHICLE_CONSTRUCTION_STARTED", OnConstructionStarted);
				vehicleOwned.RemoveEventListener("EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED", OnConstructionFinished);
				vehicleOwned.RemoveEventListener("EVT_HQ_VEHICLE_CONSTRUCTION_CANCELLED", OnConstructionCancelled);
				
				if (vehicleOwned.Countdown != null)
				{
					vehicleOwned.Countdown.RemoveTickListener(OnConstructionCountdown);
				}
			}
		}

		/// <summary>
		/// Same pattern as AddConstructionListeners, for travel: resubscribe, then resume the
		/// countdown display if the vehicle is travelling already.
		/// </summary>
		public void AddTravelListeners()
		{
			RemoveTravelListeners();

			IVehicleOwned vehicleOwned = GetVehicle() as IVehicleOwned;
			if (vehicleOwned != null)
			{
				vehicleOwned.AddEventListener("EVT_HQ_VEHICLE_TRAVEL_STARTED", OnTravelStarted);
				vehicleOwned.AddEventListener("EVT_HQ_VEHICLE_TRAVEL_FINISHED", OnTravelFinished);
				vehicleOwned.AddEventListener("EVT_HQ_VEHICLE_TRAVEL_CANCELLED", OnTravelCancelled);
				
				// start running countdown
				if (vehicleOwned.IsTravelling && vehicleOwned.TravelCountdown != null)
				{
					OnTravelStarted(vehicleOwned);
				}
			}
		}
		public void RemoveTravelListeners()
		{
			IVehicleOwned vehicleOwned = GetVehicle() as IVehicleOwned;
			if (vehicleOwned != null)
			{
				vehicleOwned.RemoveEventListener("EVT_HQ_VEHICLE_TRAVEL_STARTED", OnTravelStarted);
				vehicleOwned.RemoveEventListener("EVT_HQ_VEHICLE_TRAVEL_FINISHED", OnTravelFinished);
				vehicleOwned.RemoveEventListener("EVT_HQ_VEHICLE_TRAVEL_CANCELLED", OnTravelCancelled);
				
				if (vehicleOwned.TravelCountdown != null)
				{
					vehicleOwned.TravelCountdown.RemoveTickListener(OnTravelCountdown);
				}
			}
		}

		/// <summary>
		/// Only troop-recruitment vehicles have an answer; for any other vehicle, or when none is
		/// set, it returns null. The troop itself comes from the global troop provider, not from
		/// the vehicle.
		/// </summary>
		public Troops.ITroop GetTroopUnderConstruction()
		{
			IVehicleOwned vehicleOwned = GetVehicle() as IVehicleOwned;
			if (vehicleOwned == null || vehicleOwned.VehicleType != VehicleType.TROOPS_RECRUITMENT)
			{
				return null;
			}
			return troopsProvider.TroopCurrentlyUpgrading;
		}

		/// <summary>
		/// For a troop-recruitment vehicle, subscribes to every troop's upgrade events, resumes the
		/// progress display for a troop that is already upgrading, and shows the upgrade bubble
		/// when any troop is upgradable and not upgrading. Other vehicles return without changes.
		/// </summary>
		public void AddTroopsUpgradeListeners()
		{
			RemoveTroopsUpgradeListeners();

			IVehicleOwned vehicleOwned = GetVehicle() as IVehicleOwned;
			if (vehicleOwned == null || vehicleOwned.VehicleType != VehicleType.TROOPS_RECRUITMENT)
			{
				return;
			}

			IEnumerator<ITroop> iterator = troopsProvider.AllTroops;

			bool hasUpgradableTroops = false;
			while (iterator.MoveNext())
			{
				ITroop troop = iterator.Current;

				troop.AddEventListener("EVT_HQ_TROOP_CONSTRUCTION_STARTED", OnTroopUpgradeStarted);
				troop.AddEventListener("EVT_HQ_TROOP_CONSTRUCTION_FINISHED", OnTroopUpgradeFinished);
				troop.AddEventListener("EVT_HQ_TROOP_CONSTRUCTION_CANCELLED", OnTroopUpgradeCancelled);
				troop.AddEventListener ("EVT_TROOP_ACCELERATION_PRICE_CHANGED", OnTroopUpgradeAccelerationPriceChanged);
				
				if (troop.IsUnderConstruction && troop.Countdown != null)
				{
					OnTroopUpgradeStarted(troop);
				}

				// Any upgradable type other than NO_UPGRADABLE counts, including upgrades with
				// extra requirements.
				if(troop.UpgradableType != global::UI.UpgradableTypeEvent.eUpgradableType.NO_UPGRADABLE && !troop.IsUnderConstruction)
				{
					hasUpgradableTroops = true;
				}
			}			

			bubbleUpgradableTroop.SetActive(hasUpgradableTroops);
		}
		public void RemoveTroopsUpgradeListeners()
		{
			IVehicleOwned vehicleOwned = GetVehicle() as IVehicleOwned;
			if (vehicleOwned == null || vehicleOwned.VehicleType != VehicleType.TROOPS_RECRUITMENT)
			{
				return;
			}
			
			IEnumerator<ITroop> iterator = troopsProvider.AllTroops;
			
			while (iterator != null && iterator.MoveNext())
			{
				ITroop troop = iterator.Current;
				
				troop.RemoveEventListener("EVT_HQ_TROOP_CONSTRUCTION_STARTED", OnTroopUpgradeStarted);
				troop.RemoveEventListener("EVT_HQ_TROOP_CONSTRUCTION_FINISHED", OnTroopUpgradeFinished);
				troop.RemoveEventListener("EVT_HQ_TROOP_CONSTRUCTION_CANCELLED", OnTroopUpgradeCancelled);
				troop.RemoveEventListener ("EVT_TROOP_ACCELERATION_PRICE_CHANGED", OnTroopUpgradeAccelerationPriceChanged);
				
				if (troop.Countdown != null)
				{
					troop.Countdown.RemoveTickListener(OnTroopUpgradeCountdown);
				}
			}
		}

		/// <summary>
		/// Shows or hides the Ok and Cancel placement buttons together.
		/// </summary>
		public void ShowBuyButtons(bool show)
		{
			okTransform.gameObject.SetActive(show);
			cancelTransform.gameObject.SetActive(show);
		}

		/// <summary>
		/// Linear scan over the layer's tiles comparing vehicles by reference; returns null when no
		/// tile holds the given vehicle. Each tile's data is cast to HQTileUI.
		/// </summary>
		public Tile GetVehicleTile(IVehicle vehicle)
		{
			foreach (Tile tileIterator in GetHQUI().GetTileLayer().GetTiles())
			{
				HQTileUI hqTileUI = (HQTileUI) tileIterator.GetData();
				
				IVehicleOwned hqVehicle = (IVehicleOwned) hqTileUI.GetVehicle();
				
				if (hqVehicle == vehicle)
				{
					return tileIterator;
				}
			}
			return null;
		}

		/// <summary>
		/// Confirms a purchase only when the tile is currently placeable; otherwise the touch is
		/// ignored and the buttons stay. The outcome arrives asynchronously in OnResult.
		/// </summary>
		public void OnTouchOk(Transform transform)
		{
			UIContextualHintHeader.Hide();

			if (!GetTile().IsPlaceable())
			{
				return;
			}

			actionPurchaseListener.OnResult = OnResult;
			hqShopProvider.BuyVehicle((IVehicleForSale) vehicle, actionPurchaseListener);
		}
		
		/// <summary>
		/// Only SUCCESS is handled; on any other result nothing changes and the buy buttons stay
		/// visible. On success the for-sale vehicle is replaced by the purchased owned one, which
		/// subscribes its events through SetVehicle, and the tile leaves buy mode in the Normal
		/// state, or Wrong if it is not placeable.
		/// </summary>
		public void OnResult(Shop.TransactionResult state, Shop.IPurchasable purchase, Shop.IPurchasable needsAcceleration) {
			if (state == Shop.TransactionResult.SUCCESS) {
					IVehicleOwned vehicle = (IVehicleOwned) purchase;
	
					ShowBuyButtons(false);

					SetVehicle(vehicle);
					GetTile().SetMode(Tile.Mode.Normal);
					GetTile().SetState(GetTile().IsPlaceable()? Tile.State.Normal:Tile.State.Wrong);

					GetHQUI().LoadContextualMenu(GetTile());
					GetHQUI().ShowBubbles();

					if (vehicle.VehicleType == VehicleType.FACTION)
					{
						// A newly bought faction vehicle refreshes its blazon at once.
						OnFactionUpdate();
					}

					if (TutorialPanel.IsTutorial(SOLDERA.Tutorial.TutorialId.TUT_LINEAR_MAIN))
					{
						Tutorial.ITutorialLinearProvider provider = (Tutorial.ITutorialLinearProvider) TutorialPanel.GetTutorialManager().RunningTutorial;
						if (provider != null)
						{
							Tutorial.ITutorialLinearStep step = provider.LinearCurrentStep;
							// During the main linear tutorial, the layer is neutralized only when
							// the current step's type value is 24.
							if (step != null && (int) step.Type == 24)
							{
								GetHQUI().GetTileLayer().Neutralize();
							}
						}
					}
			} 
		}

		/// <summary>
		/// Abandons the placement: hides the buttons, neutralizes the layer, removes the tile and
		/// brings the other tiles' bubbles back.
		/// </summary>
		public void OnTouchCancel(Transform transform)
		{
			UIContextualHintHeader.Hide();

			ShowBuyButtons(false);

			GetTile().GetTileLayer().Neutralize();
			GetTile().RemoveFromParent();

			GetHQUI().ShowBubbles();
		}

		/// <summary>
		/// Reports a collection result. A generic error opens a popup; full stocks show a toast.
		/// Success and partial success float the collected amount in the currency's color, hide the
		/// bubble and reload the contextual menu if it shows this tile; a partial success also
		/// shows a toast first. Other result types do nothing.
		/// </summary>
		public void ShowCollectResult(Shop.CollectResult result)
		{
			if (result.ResultType == Shop.CollectResultType.ERROR_GENERIC)
			{
				string title = localizer.GetLocalizedText("TITLE_SORRY", "Sorry");
				string message = localizer.GetLocalizedText("ERROR_OCCURED", "Error occured.");
				SOLDERA.UI.PopupManager.GetInstance().CreatePopupMessage(title, message);
			}
			else if (result.ResultType == Shop.CollectResultType.FAILURE_STOCKS_ARE_FULL)
			{
				string toastMessage = localizer.GetLocalizedText("POPUP_VEHICLE_STOCKS_ARE_FULL", "Stocks are full.");
				ToastManager.GetInstance().CreateToast(toastMessage);
			}
			else if (result.ResultType == Shop.CollectResultType.SUCCESS || result.ResultType == Shop.CollectResultType.PARTIAL_SUCCESS)
			{
				if (result.ResultType == Shop.CollectResultType.PARTIAL_SUCCESS)
				{
					string toastMessage = localizer.GetLocalizedText("POPUP_VEHICLE_PARTIAL_COLLECT", "Only a part was collected, stocks became full.");
					ToastManager.GetInstance().CreateToast(toastMessage);
				}

				UIFlyingText text = CreateFlyingTextAboveReference(bubbleTransform);

				// Colors the flying amount by the one currency type of the vehicle's stock.
				Transaction vehicleCurrencyStock = vehicle.MaxCurrenciesStock;
				Color levelusColor = ColorUtility.GetInstance().CurrencyColor(vehicleCurrencyStock.GetUniqueItemCurrencyType());
				text.Fly(result.CollectedAmount.ToString(), levelusColor, 40, 70, 1f);

				bubbleTransform.gameObject.SetActive(false);

				if (GetHQUI().GetContextualMenuTile() == GetTile())
				{
					GetHQUI().LoadContextualMenu(GetTile());
				}
			}
		}
		/// <summary>
		/// Creates the flying text as a sibling of the reference with the same scale and position,
		/// at the bubble's depth, following the tile layer's scale, then raises it by half the
		/// reference's height. For example, a reference 60 high puts the text 30 above its centre.
		/// </summary>
		public UIFlyingText CreateFlyingTextAboveReference(Transform refference)
		{
			GameObject gameObject = Instantiate(Resources.Load("Prefabs/UI/FlyingTextUI")) as GameObject;
			UIFlyingText text = gameObject.GetComponent<UIFlyingText>();
			text.transform.parent = refference.parent;

			text.transform.localScale = refference.localScale;
			text.transform.localPosition = refference.localPosition;
			text.SetDepth(bubbleTransform.GetComponent<UIWidget>().depth);

			UIProportionalScale proportionalScale = gameObject.AddComponent<UIProportionalScale>();
			proportionalScale.follow = GetHQUI().GetTileLayer();

			Vector3 position = text.transform.localPosition;
			position.y += refference.GetComponent<UIWidget>().height/2;
			text.transform.localPosition = position;

			return text;
		}

		/// <summary>
		/// Only asks the inventory to collect. The result comes back through the
		/// EVT_HQ_VEHICLE_PRODUCTION_COLLECTED event to OnCollectProduction and then
		/// ShowCollectResult.
		/// </summary>
		public void OnTouchBubble(Transform transformation)
		{
			UIContextualHintHeader.Hide();

			IVehicleOwned vehicleOwned = (IVehicleOwned) GetVehicle();
			hqInventoryProvider.CollectVehicleProduction(vehicleOwned);
		}
		
		/// <summary>
		/// Rereads the sprite from the vehicle's current description after a level change, and for
		/// recruitment vehicles recomputes the troop upgrade bubble.
		/// </summary>
		private void OnLevelChanged(IEventDispatcher target)
		{
			IVehicle vehicle = GetVehicle();
			vehicleSprite.spriteName = vehicle.Description.Asset.Id;

			if(vehicle.Type == VehicleType.TROOPS_RECRUITMENT)
			{
				UpdateBubbleUpgradableTroop();
			}

			if (GetHQUI().GetContextualMenuTile() == GetTile())
			{
				GetHQUI().LoadContextualMenu(GetTile());
			}
		}

		/// <summary>
		/// Travel has priority over construction in the shared progress box: the construction tick
		/// listener is removed, so only travel updates the bar. The first tick is run by hand so
		/// the bar fills at once instead of one second later.
		/// </summary>
		private void OnTravelStarted(IEventDispatcher target)
		{
			IVehicleOwned vehicle = (IVehicleOwned) target;

			if (vehicle.Type == VehicleType.SCOUT)
			{
				progressIcon.spriteName = ICON_TRAVEL_SCOUT;
			}
			else
			{
				progressIcon.spriteName = ICON_TRAVEL_TROOP;
			}
			progressBox.spriteName = ICON_BG_TRAVEL;

			if (vehicle.Countdown != null)
			{
				vehicle.Countdown.RemoveTickListener(OnConstructionCountdown);
			}

			vehicle.TravelCountdown.AddTickListener(OnTravelCountdown, TickInterval.SECOND_1);
			OnTravelCountdown(vehicle.TravelCountdown);

			progressTransform.gameObject.SetActive(true);
		}

		/// <summary>
		/// Called each second while travelling. The bar holds the elapsed fraction: 30 s gone of a
		/// 120 s trip gives 0.25, and the label shows the time left.
		/// </summary>
		private void OnTravelCountdown(Countdown countdown)
		{
			IVehicleOwned vehicle = (IVehicleOwned) GetVehicle();
			if (vehicle.Type == VehicleType.SCOUT)
			{
				if (progressIcon.spriteName != ICON_TRAVEL_SCOUT)
				{
					progressIcon.spriteName = ICON_TRAVEL_SCOUT;
				}
			}
			else
			{
				if (progressIcon.spriteName != ICON_TRAVEL_TROOP)
				{
					progressIcon.spriteName = ICON_TRAVEL_TROOP;
				}
			}
			
			progressBarLabel.text = dates.GetTimeSpanToLocalizedString(countdown.GetTimeSpanToEnd());
			progressBar.value = (float)(countdown.GetTimeSpanFromStart().TotalMilliseconds / countdown.GetTimeSpan().TotalMilliseconds);
		}

		/// <summary>
		/// After travel ends, the box passes to a construction that is still running; otherwise the
		/// box is hidden and its background goes back to the default green.
		/// </summary>
		private void OnTravelFinished(IEventDispatcher target)
		{
			IVehicleOwned vehicle = (IVehicleOwned) target;
			
			if (vehicle.TravelCountdown != null)
			{
				vehicle.TravelCountdown.RemoveTickListener(OnTravelCountdown);
			}

			if (vehicle.IsUnderConstruction)
			{
				OnConstructionStarted(vehicle);
 			}
			else
			{
				progressTransform.gameObject.SetActive(false);
				progressBox.spriteName = ICON_BG_DEFAULT;
			}

			if (GetHQUI().GetContextualMenuTile() == GetTile())
			{
				GetHQUI().LoadContextualMenu(GetTile());
			}
		}

		/// <summary>
		/// A cancelled trip is handled the same as a finished one.
		/// </summary>
		private void OnTravelCancelled(IEventDispatcher target)
		{
			OnTravelFinished(target);
		}

		/// <summary>
		/// Only acts while the contextual menu shows this tile. It then reloads the menu, with the
		/// acceleration button while the vehicle is travelling or under construction.
		/// </summary>
		private void OnAccelerationPriceChanged(IEventDispatcher target)
		{
			if (GetHQUI().GetContextualMenuTile() == GetTile())
			{
				IVehicleOwned vehicle = (IVehicleOwned) GetVehicle();

				bool displaysAccelerationButton = vehicle.IsTravelling || vehicle.IsUnderConstruction;
				GetHQUI().LoadContextualMenu(GetTile(), displaysAccelerationButton);
			}
		}

		private void OnCollectabilityChanged(IEventDispatcher target)
		{
			OnProductionToCollectChanged(target);
		}

		/// <summary>
		/// The event data is cast to HQEvent to reach the collection result.
		/// </summary>
		private void OnCollectProduction(IEventData eventData)
		{
			HQEvent hqEvent = (HQEvent) eventData;
			ShowCollectResult(hqEvent.collectResult);
		}

		/// <summary>
		/// Only the UPGRADABLE state shows the marker sprite. UPGRADABLE_WITH_NEC, NO_UPGRADABLE
		/// and any other value clear it.
		/// </summary>
		private void ChangeUpgradableType(IVehicleOwned vehicleOwned)
		{
			if(vehicleOwned != null)
			{
				global::UI.UpgradableTypeEvent.eUpgradableType upgradableType = vehicleOwned.UpgradableType;

				switch (upgradableType)
				{
				case global::UI.UpgradableTypeEvent.eUpgradableType.UPGRADABLE:
					upgradable.spriteName = "map_bullet_upgradable";
					break;

				case global::UI.UpgradableTypeEvent.eUpgradableType.UPGRADABLE_WITH_NEC:
					upgradable.spriteName = string.Empty;
					break;

				case global::UI.UpgradableTypeEvent.eUpgradableType.NO_UPGRADABLE:
					upgradable.spriteName = string.Empty;
					break;

				default:
					upgradable.spriteName = string.Empty;
					break;
				}
			}
		}

		private void OnChangeUpgradableType(IEventData data)
		{
			IVehicleOwned vehicleOwned = (IVehicleOwned) vehicle;
			ChangeUpgradableType(vehicleOwned);
		}

        /// <summary>
        /// Ignored while the vehicle travels, since travel owns the progress box; OnTravelFinished
        /// calls this again if construction is still running. Level index 0 means first
        /// construction and gets the construction icon; any higher level gets the upgrade icon.
        /// </summary>
        private void OnConstructionStarted(IEventDispatcher target)
		{
			IVehicleOwned vehicle = (IVehicleOwned) target;

			if (vehicle.IsTravelling)
			{
				return;
			}

			progressIcon.spriteName = (vehicle.LevelIndex == 0) ? ICON_CONSTRUCTION : ICON_UPGRADE;

			if (vehicle.TravelCountdown != null)
			{
				vehicle.TravelCountdown.RemoveTickListener(OnTravelCountdown);
			}

			vehicle.Countdown.AddTickListener(OnConstructionCountdown, TickInterval.SECOND_1);
			OnConstructionCountdown(vehicle.Countdown);

			progressTransform.gameObject.SetActive(true);
		}

		/// <summary>
		/// Per-second construction tick. It sets the icon from the level index, then shows the time
		/// left and the elapsed fraction, computed as in OnTravelCountdown.
		/// </summary>
		private void OnConstructionCountdown(Countdown countdown)
		{
			if (progressIcon.spriteName != ICON_CONSTRUCTION || progressIcon.spriteName != ICON_UPGRADE)
			{
				progressIcon.spriteName = (((IVehicleLevelData) vehicle).LevelIndex == 0) ? ICON_CONSTRUCTION : ICON_UPGRADE;
			}

			progressBarLabel.text = dates.GetTimeSpanToLocalizedString(countdown.GetTimeSpanToEnd());
			progressBar.value = (float)(countdown.GetTimeSpanFromStart().TotalMilliseconds / countdown.GetTimeSpan().TotalMilliseconds);
		}

		/// <summary>
		/// Stops the construction tick. If the vehicle is travelling, the box switches to travel;
		/// otherwise it is hidden. It then refreshes the menu and the title, since the level may
		/// now be different.
		/// </summary>
		private void OnConstructionFinished(IEventDispatcher target)
		{
			IVehicleOwned vehicle = (IVehicleOwned) target;
			
			if (vehicle.Countdown != null)
			{
				vehicle.Countdown.RemoveTickListener(OnConstructionCountdown);
			}

			if (vehicle.IsTravelling)
			{
				OnTravelStarted(vehicle);
			}
			else
			{
				progressTransform.gameObject.SetActive(false);
			}

			if (GetHQUI().GetContextualMenuTile() == GetTile())
			{
				GetHQUI().LoadContextualMenu(GetTile());
			}
			
			OnUpdateTitle(GetTile());
		}

		/// <summary>
		/// A cancelled construction is handled the same as a finished one.
		/// </summary>
		private void OnConstructionCancelled(IEventDispatcher target)
		{
			OnConstructionFinished(target);
		}

		/// <summary>
		/// Starts showing one troop's upgrade in the shared progress box, ticking every second, and
		/// hides the upgrade bubble while it runs.
		/// </summary>
		private void OnTroopUpgradeStarted(IEventDispatcher target)
		{
			ITroop troop = (ITroop)target;
			
			progressIcon.spriteName = ICON_TROOP;
			
			troop.Countdown.AddTickListener(OnTroopUpgradeCountdown, TickInterval.SECOND_1);
			OnTroopUpgradeCountdown(troop.Countdown);			
			
			progressTransform.gameObject.SetActive(true);
			bubbleUpgradableTroop.SetActive(false);
			
			if (GetHQUI().GetContextualMenuTile() == GetTile())
			{
				GetHQUI().LoadContextualMenu(GetTile());
			}
		}
		
		private void OnTroopUpgradeCountdown(Countdown countdown)
		{
			if (progressIcon.spriteName != ICON_TROOP)
			{
				progressIcon.spriteName = ICON_TROOP;
			}
			
			progressBarLabel.text = dates.GetTimeSpanToLocalizedString(countdown.GetTimeSpanToEnd());
			progressBar.value = (float)(countdown.GetTimeSpanFromStart().TotalMilliseconds / countdown.GetTimeSpan().TotalMilliseconds);
		}
		
		private void UpdateBubbleUpgradableTroop()
		{
			IEnumerator<ITroop> iterator = troopsProvider.AllTroops;
			
			bool hasUpgradableTroops = false;
			while (iterator.MoveNext())
			{
				ITroop troop = iterator.Current;
				
				if(troop.UpgradableType != global::UI.UpgradableTypeEvent.eUpgradableType.NO_UPGRADABLE && !troop.IsUnderConstruction)
				{
					hasUpgradableTroops = true;
				}
			}

			bubbleUpgradableTroop.SetActive(hasUpgradableTroops);
		}

		/// <summary>
		/// Hides the progress box, then recomputes whether any troop can still be upgraded.
		/// </summary>
		private void OnTroopUpgradeFinished(IEventDispatcher target)
		{
			ITroop troop = (ITroop) target;

			if (troop.Countdown != null)
			{
				troop.Countdown.RemoveTickListener(OnTroopUpgradeCountdown);
			}
			
			progressTransform.gameObject.SetActive(false);
			
			UpdateBubbleUpgradableTroop();

			if (GetHQUI().GetContextualMenuTile() == GetTile())
			{
				GetHQUI().LoadContextualMenu(GetTile());
			}
		}

		/// <summary>
		/// After the shared finish handling, the bubble is forced visible even if the recount just
		/// hid it.
		/// </summary>
		private void OnTroopUpgradeCancelled (IEventDispatcher target)
		{
			OnTroopUpgradeFinished(target);
			bubbleUpgradableTroop.SetActive(true);
		}

		/// <summary>
		/// Like OnAccelerationPriceChanged, but the acceleration button depends on whether that
		/// troop is upgrading.
		/// </summary>
		private void OnTroopUpgradeAccelerationPriceChanged(IEventDispatcher target)
		{
			if (GetHQUI().GetContextualMenuTile() == GetTile())
			{
				ITroop troop = (ITroop) target;
				bool displaysAccelerationButton = troop.IsUnderConstruction;
				GetHQUI().LoadContextualMenu(GetTile(), displaysAccelerationButton);
			}
		}

		/// <summary>
		/// Updates the production bubble. It does nothing while the tile layer is in buy mode; with
		/// no tile bound the check is skipped. The bubble shows only when production should be
		/// prompted and the vehicle is not under construction.
		/// </summary>
		public void OnProductionToCollectChanged(IEventDispatcher target)
		{
			if (GetTile() != null && GetTile().GetTileLayer().IsBuyMode())
			{
				return;
			}

			IVehicleOwned vehicle = (IVehicleOwned) target;

			if (vehicle.ProductionValueToCollectShouldBePrompted && !vehicle.IsUnderConstruction)
			{
				Transaction transaction = vehicle.MaxCurrenciesStock;
				UISprite bubbleSprite = bubbleTransform.FindChild("Currency").GetComponent<UISprite>();
				if (transaction != null) {
					// The currency icon is chosen for four currency types; any other type keeps
					// the previous icon.
					if (transaction.GetUniqueItemCurrencyType() == CurrencyType.TROOP_CURRENCY) {
						bubbleSprite.spriteName = "icon_tc";
					} else if (transaction.GetUniqueItemCurrencyType() == CurrencyType.CONSTRUCTION_CURRENCY_1) {
						bubbleSprite.spriteName = "icon_cc1";
					} else if (transaction.GetUniqueItemCurrencyType() == CurrencyType.CONSTRUCTION_CURRENCY_2) {
						bubbleSprite.spriteName = "icon_cc2";
					} else if (transaction.GetUniqueItemCurrencyType() == CurrencyType.CONSTRUCTION_CURRENCY_3) {
						bubbleSprite.spriteName = "icon_cc3";
					}
				}
			

				// All four button state colors get the same value, so the bubble keeps one tint on
				// hover and press: white when it can be collected, red when not.
				Color buttonColor = Color.white;
				if (!vehicle.CanCollect)
				{
					buttonColor = Color.red;
				}
				bubbleTransform.GetComponent<UIButton>().defaultColor = buttonColor;
				bubbleTransform.GetComponent<UIButton>().hover = buttonColor;
				bubbleTransform.GetComponent<UIButton>().pressed = buttonColor;
				bubbleTransform.GetComponent<UIButton>().disabledColor = buttonColor;

				bubbleTransform.gameObject.SetActive(true);
			}
			else
			{
				bubbleTransform.gameObject.SetActive(false);
			}

			// This is also reached from SetVehicle, so the menu is reloaded then too when it shows
			// this tile.
			if (GetHQUI().GetContextualMenuTile() == GetTile())
			{
				GetHQUI().LoadContextualMenu(GetTile());
			}
		}

		/// <summary>
		/// Unsubscribes from the vehicle, its troops and the faction provider, and clears the tile
		/// callback, so none of them call back into this destroyed component. Vehicle listeners are
		/// removed only for an owned vehicle, the only case in which they were added.
		/// </summary>
		public void OnDestroy() 
		{
			dates = null;

			IVehicleOwned vehicleOwned = GetVehicle() as IVehicleOwned;
			if (vehicleOwned != null)
			{
				RemoveConstructionListeners();
				RemoveTravelListeners();
				RemoveTroopsUpgradeListeners();
				
				vehicleOwned.RemoveEventListener("EVT_HQ_VEHICLE_ACTIVE_LEVEL_CHANGED", OnLevelChanged);
				vehicleOwned.RemoveEventListener("EVT_HQ_VEHICLE_PRODUCTION_TO_COLLECT_CHANGED", OnProductionToCollectChanged);
				vehicleOwned.RemoveEventListener("EVT_HQ_VEHICLE_ACCELERATION_PRICE_CHANGED", OnAccelerationPriceChanged);
				vehicleOwned.RemoveEventListener("EVT_HQ_VEHICLE_COLLECTABILITY_CHANGED", OnCollectabilityChanged);
				vehicleOwned.RemoveEventListener("EVT_HQ_VEHICLE_PRODUCTION_COLLECTED", OnCollectProduction);
				vehicleOwned.RemoveEventListener("EVT_CHANGE_UPGRADABLE_TYPE", OnChangeUpgradableType);
			}
			if (GetTile() != null)
			{
				GetTile().OnStateChange = null;
			}
			actionPurchaseListener = null;
			if (factionsProvider != null)
			{
				factionsProvider.RemoveEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdate);
				factionsProvider = null;
			}
		}

		/// <summary>
		/// Refreshes the blazon when a faction update arrives; before the blazon exists it does
		/// nothing.
		/// </summary>
		private void OnFactionUpdate()
		{
			if (factionVehicleBlazon != null)
			{
				factionVehicleBlazon.SetData(null);
			}
		}
	}
}
