/*
 * Shows one sector's details in a tab of the sector panel. Each time the tab is selected, the
 * sector passed as tab data is exchanged through the sector provider for a full-details object. If
 * that object is not available yet, a loader is shown and a refresh event from the provider runs
 * the load again. Once the details exist, the tab shows either the player's contribution (when the
 * faction is leader or on the leaderboard) or progress toward the leaderboard threshold, and then
 * rebuilds the list of faction rows. Attack confirmations from those rows pass through a shield
 * check before a fight is launched by sector id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Com.NordeVo.Localization;
using Troops;

using SOLDERA;
using Faction;
using SOLDERA.Map.UI;

namespace SOLDERA.UI
{
	/// <summary>
	/// Relies on SectorTab for GetData, SetTitle and the select, deselect and destroy hooks.
	/// </summary>
	public class SectorTabDetails : SectorTab
	{
		/// <summary>
		/// Set in Awake, and every lazy provider property below reads it, so those properties
		/// cannot be used before Awake has run.
		/// </summary>
		private Com.NordeVo.Core.Plugin plugin;

		private Transform rootChild;
		private Transform mainTransform;
		private Transform loaderTransform;

		/// <summary>
		/// Full details returned by RequestFullDetailsForSector, or null while they are not
		/// available. The details, factions and attack methods all dereference it, so they depend
		/// on OnLoadMain having found it non-null.
		/// </summary>
		private SOLDERA.Map.ISector fullSector;

		private Transform detailsMainTransform;
		
		private Transform contributionDetailsMainTransform;
		private UILabel titleContributionDetailsMainLabel;
		private UILabel messageContributionDetailsMainLabel;
		public UIButton recruitContributionDetailsMainButton;
		
		private Transform factionDetailsMainTransform;
		private UILabel titleFactionDetailsMainLabel;
		private UIButton helpFactionDetailsMainButton;
		private UIButton detailsFactionDetailsMainButton;
		
		private Transform progressMainTransform;
		private UILabel messageProgressMainLabel;
		private UIButton zoneDetailsProgressMainButton;
		private UISlider progressBarProgressMainSlider;
		private UILabel progressBarProgressMainSliderLabel;
		
		public Transform factionsMainTransform;
		private UILabel titleFactionsMainLabel;
		private UIButton rewardTableFactionsMainButton;
		/// <summary>
		/// Parent of the faction rows, which OnLoadFactions empties and refills on every load.
		/// </summary>
		private UIWidget listFactionsMainWidget;

		private Transform tabContainerChild;

		private Transform loaderAnimation;
		private Transform loaderMessage;
		private Transform loaderButton;

		private Transform bannerTransform;
		private UI2DSprite bannerSprite;
		private UILabel titleBanner;
		private UILabel labelScout;

		/// <summary>
		/// Turned on or off by OnLoadFactions, and also turned on by CreateSectorFactionItem when a
		/// row matches the leader tag.
		/// </summary>
		private Transform leaderIconTransform;

		private UILabel numberTroopFaction;
		private UISprite iconTroop;
		private UILabel numberTroop;
		private UIRatingBar levelRatingBar;
		/// <summary>
		/// Kept only while the shield confirmation popup is open, so OnDestroy can hide it.
		/// </summary>
		private PopupSectorConfirmAttackWithShield popupShield;

		/// <summary>
		/// The row whose attack was confirmed, held across the shield popup so its attack popup can
		/// be closed once the player answers.
		/// </summary>
		private SectorFactionItemUI lastItem;

		private Com.NordeVo.Localization.ILocalizer __localizer;
		/// <summary>
		/// Resolves the localizer from the plugin on first read and caches it. Later reads return
		/// the cached instance.
		/// </summary>
		private Com.NordeVo.Localization.ILocalizer _localizer
		{
		    get
		    {
		        if (this.__localizer == null)
		        {
		            return this.__localizer = this.plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
		        }
		        return this.__localizer;
		    }
		}

		/// <summary>
		/// Public backing field: when something assigns it from outside, the getter returns that
		/// value and never queries the plugin.
		/// </summary>
		public Faction.IFactionsProvider __factionsProvider;
		private Faction.IFactionsProvider _factionsProvider
		{
		    get
		    {
				if (this.__factionsProvider == null)
				{
					return this.__factionsProvider = this.plugin.GetGameActor<Faction.IFactionsProvider>();
				}
				return this.__factionsProvider;
		    }
		}

		private SOLDERA.Map.ISectorProvider __sectorProvider;
		private SOLDERA.Map.ISectorProvider _sectorProvider
		{
		    get
		    {
				if (this.__sectorProvider == null)
				{
					return this.__sectorProvider = this.plugin.GetGameActor<SOLDERA.Map.ISectorProvider>();
				}
				return this.__sectorProvider;
		    }
		}

		/// <summary>
		/// Public like the factions provider field, so an assigned value takes the place of the
		/// plugin lookup in the getter.
		/// </summary>
		public IDateProvider __dateProvider;
		private IDateProvider _dateProvider
		{
		    get
		    {
				if (this.__dateProvider == null)
				{
					return this.__dateProvider = this.plugin.GetGameActor<IDateProvider>();
				}
				return this.__dateProvider;
		    }
		}

		/// <summary>
		/// Looks up every widget by fixed child names, so the names must match the prefab
		/// hierarchy. Also fills in all the static localized texts.
		/// </summary>
		public override void Awake ()
		{
			base.Awake ();

			// Must come before the first provider or localizer read below, because those getters
			// resolve through the plugin.
			this.plugin = Com.NordeVo.Core.Plugin.Instance;

			this.rootChild = gameObject.transform;

			this.tabContainerChild = this.rootChild.FindChild("TabContainer");
			this.mainTransform = this.tabContainerChild.FindChild("Main");

			this.detailsMainTransform = this.mainTransform.FindChild("Details");
			this.contributionDetailsMainTransform = this.detailsMainTransform.FindChild("Contribution");
			this.titleContributionDetailsMainLabel = this.contributionDetailsMainTransform.FindChild("Title").GetComponent<UILabel>();
			this.messageContributionDetailsMainLabel = this.contributionDetailsMainTransform.FindChild("Message").GetComponent<UILabel>();
			this.recruitContributionDetailsMainButton = this.contributionDetailsMainTransform.FindChild("RecruitButton").GetComponent<UIButton>();
			this.factionDetailsMainTransform = this.detailsMainTransform.FindChild("Faction");
			this.titleFactionDetailsMainLabel = this.factionDetailsMainTransform.FindChild("Title").GetComponent<UILabel>();
			this.helpFactionDetailsMainButton = this.factionDetailsMainTransform.FindChild("HelpButton").GetComponent<UIButton>();
			this.detailsFactionDetailsMainButton = this.factionDetailsMainTransform.FindChild("DetailsButton").GetComponent<UIButton>();

			this.progressMainTransform = this.mainTransform.FindChild("Progress");
			this.messageProgressMainLabel = this.progressMainTransform.FindChild("Message").GetComponent<UILabel>();
			this.zoneDetailsProgressMainButton = this.progressMainTransform.FindChild("ZoneDetailsButton").GetComponent<UIButton>();
			this.progressBarProgressMainSlider = this.progressMainTransform.FindChild("ProgressBar").GetComponent<UISlider>();
			this.progressBarProgressMainSliderLabel = this.progressBarProgressMainSlider.GetComponentInChildren<UILabel>();

			this.factionsMainTransform = this.mainTransform.FindChild("Factions");
			this.titleFactionsMainLabel = this.factionsMainTransform.FindChild("Title").GetComponent<UILabel>();
			this.rewardTableFactionsMainButton = this.factionsMainTransform.FindChild("RewardTableButton").GetComponent<UIButton>();
			this.listFactionsMainWidget = this.factionsMainTransform.FindChild("List").GetComponent<UIWidget>();

			this.bannerTransform = this.factionsMainTransform.FindChild("Banner");
			this.bannerSprite = this.bannerTransform.GetComponent<UI2DSprite>();
			// The cast with as leaves the sprite null if the resource is missing or is not a
			// Sprite.
			this.bannerSprite.sprite2D = Resources.Load("Graphics/UI/banner_sector", typeof(Sprite)) as Sprite;
			this.titleBanner = this.bannerTransform.FindChild("TitleBanner").GetComponent<UILabel>();
			this.labelScout = this.bannerTransform.FindChild("LabelScout").GetComponent<UILabel>();

			// Read once here, so the scout percentage shown in the banner is fixed at Awake and is
			// not refreshed on later loads.
			Faction.IFactionSectorLeaderReward reward = this._factionsProvider.FactionSectorLeaderReward;
			this.titleBanner.text = this._localizer.GetLocalizedText("SECTORS_PANEL_TAB_DETAILS_BANNER_TITLE", "Conquer this sector to win bonuses!");
			// With a ScoutDurationPercentageToDisplay of 10, the fallback text becomes "10% on
			// scout and attack transportation duration".
			this.labelScout.text = this._localizer.GetLocalizedText("SECTORS_PANEL_TAB_DETAILS_LABEL_SCOUT", new string[]{reward.ScoutDurationPercentageToDisplay.ToString()}, "{0}% on scout and attack transportation duration");

			this.leaderIconTransform = this.factionsMainTransform.FindChild("LeaderIcon");

			this.loaderTransform = this.tabContainerChild.FindChild("Loader");
			this.loaderAnimation = this.loaderTransform.FindChild("Animation");
			this.loaderMessage = this.loaderTransform.FindChild("Message");
			this.loaderButton = this.loaderTransform.FindChild("Button");

			string title = this._localizer.GetLocalizedText("SECTORS_PANEL_TAB_DETAILS_TITLE", "Sector details");
			this.SetTitle(title);

			this.loaderMessage.GetComponent<UILabel>().text = this._localizer.GetLocalizedText("ERROR_OCCURED", "Error occured.");
			this.loaderButton.GetComponentInChildren<UILabel>().text = this._localizer.GetLocalizedText("BUTTON_RETRY", "RETRY");

			this.titleContributionDetailsMainLabel.text = this._localizer.GetLocalizedText("LABEL_YOUR_CONTRIBUTION", "YOUR CONTRIBUTION");
			this.recruitContributionDetailsMainButton.GetComponentInChildren<UILabel>().text = this._localizer.GetLocalizedText("BUTTON_RECRUIT", "RECRUIT");

			this.helpFactionDetailsMainButton.GetComponentInChildren<UILabel>().text = this._localizer.GetLocalizedText("BUTTON_SECTOR_REQUEST_HELP", "Request help on this sector");

			this.titleFactionDetailsMainLabel.text = this._localizer.GetLocalizedText("LABEL_YOUR_FACTION", "YOUR FACTION");

			this.detailsFactionDetailsMainButton.GetComponentInChildren<UILabel>().text = this._localizer.GetLocalizedText("BUTTON_DETAILS", "DETAILS");

			// The troop labels and the rating bar are only located here. OnLoadDetails writes
			// their values.
			this.numberTroopFaction = this.factionDetailsMainTransform.FindChild("Troops").FindChild("LabelTroopFaction").GetComponent<UILabel>();

			Transform troops = this.contributionDetailsMainTransform.FindChild("Troops");
			this.iconTroop = troops.FindChild("IconTroop").GetComponent<UISprite>();
			this.numberTroop = troops.FindChild("LabelTroop").GetComponent<UILabel>();
			this.levelRatingBar = troops.FindChild("Level").GetComponent<UIRatingBar>();

			this.zoneDetailsProgressMainButton.GetComponentInChildren<UILabel>().text = this._localizer.GetLocalizedText("BUTTON_ZONE_DETAILS", "ZONE DETAILS");

			this.rewardTableFactionsMainButton.GetComponentInChildren<UILabel>().text = this._localizer.GetLocalizedText("BUTTON_REWARD_TABLE", "REWARDS");
		}

		public override void OnLoad ()
		{
			base.OnLoad ();
		}

		/// <summary>
		/// Always hides the main content. With isRetry true, shows the error message and the retry
		/// button without the animation. With false, shows only the animation. OnLoadMain calls it
		/// with false.
		/// </summary>
		public void ShowLoader (bool isRetry)
		{
			this.mainTransform.gameObject.SetActive(false);
			this.loaderTransform.gameObject.SetActive(true);

			if (isRetry)
			{
				this.loaderMessage.gameObject.SetActive(true);
				this.loaderButton.gameObject.SetActive(true);
				this.loaderAnimation.gameObject.SetActive(false);
			}
			else
			{
				this.loaderMessage.gameObject.SetActive(false);
				this.loaderButton.gameObject.SetActive(false);
				this.loaderAnimation.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Subscribing here lets a full-details refresh that arrives while the tab is enabled rerun
		/// OnLoadMain through OnRefreshSector.
		/// </summary>
		void OnEnable ()
		{
			this._sectorProvider.AddEventListener("EVT_SECTOR_DID_REFRESH_FULL_DETAILS", this.OnRefreshSector);
		}

		/// <summary>
		/// Builds the whole tab. The request with false may return null when details are not ready,
		/// and in that case the loader is shown until the refresh event calls back into this
		/// method.
		/// </summary>
		public void OnLoadMain ()
		{
			SOLDERA.Map.ISector sector = this.GetData() as SOLDERA.Map.ISector;

			if (sector != null)
			{
				this.fullSector = this._sectorProvider.RequestFullDetailsForSector(sector.SectorId, false);
			}
			else
			{
				// With no sector as tab data, drops the refresh subscription and the cached
				// details.
				this._sectorProvider.RemoveEventListener("EVT_SECTOR_DID_REFRESH_FULL_DETAILS", this.OnRefreshSector);
				this.fullSector = null;
			}

			if (this.fullSector != null)
			{
				this.mainTransform.gameObject.SetActive(true);
				this.loaderTransform.gameObject.SetActive(false);

				// Leader and leaderboard states get the contribution view. Every other state gets
				// the progress view. The faction list is built in both cases.
				if (this.fullSector.StateOfMyFaction == SOLDERA.Map.FactionStateOnSector.IN_LEADERBOARD || this.fullSector.StateOfMyFaction == SOLDERA.Map.FactionStateOnSector.LEADER)
				{
					this.OnLoadDetails();
				}
				else
				{
					this.OnLoadProgress();
				}

				this.OnLoadFactions();
			}
			else
			{
				// Details are not available, or there was no sector, so the animated loader is
				// shown and the refresh listener is added so that OnRefreshSector retries this
				// method.
				this.ShowLoader(false);
				this._sectorProvider.AddEventListener("EVT_SECTOR_DID_REFRESH_FULL_DETAILS", this.OnRefreshSector);
			}
		}

		/// <summary>
		/// Handler for the refresh event. It reloads the whole tab from the tab data.
		/// </summary>
		public void OnRefreshSector ()
		{
			this.OnLoadMain();
		}

		/// <summary>
		/// Needs fullSector to be non-null. It maps the troop type to a portrait sprite, and both
		/// an unmatched type and missing troops fall back to the empty portrait.
		/// </summary>
		public void OnLoadDetails ()
		{
			int nbTroops = 0;

			this.detailsMainTransform.gameObject.SetActive(true);
			this.progressMainTransform.gameObject.SetActive(false);

			this.messageContributionDetailsMainLabel.text = this._localizer.GetLocalizedText("SECTORS_PANEL_TAB_DETAILS_MESSAGE", "Each secured zone adds 1 to your slot capacity");

			if (this.fullSector.MyTroops != null)
			{
				switch (this.fullSector.MyTroops.TroopType)
				{
					case TroopType.SOLDIER :
					{
						this.iconTroop.spriteName = "troop_portrait_soldier_0";
					} break;
					case TroopType.HUNTER :
					{
						this.iconTroop.spriteName = "troop_portrait_hunter_0";
					} break;
					case TroopType.LUMBERJACK :
					{
						this.iconTroop.spriteName = "troop_portrait_lumberjack_0";
					} break;
					case TroopType.BLACKSMITH :
					{
						this.iconTroop.spriteName = "troop_portrait_blacksmith_0";
					} break;
					case TroopType.ENGINEER :
					{
						this.iconTroop.spriteName = "troop_portrait_engineer_0";
					} break;
					default :
					{
						this.iconTroop.spriteName = "troop_portrait_empty";
					} break;
				}

				// The level index is zero-based, so index 0 shows one rating step. With no troops
				// the bar is set to 0.
				this.levelRatingBar.SetRate(this.fullSector.MyTroops.TroopLevelIndex + 1);

				nbTroops = this.fullSector.MyTroops.SoldiersCount;
			}
			else
			{
				this.iconTroop.spriteName = "troop_portrait_empty";
				this.levelRatingBar.SetRate(0);
			}

			// With 12 soldiers and 3 of my territories, the fallback text reads "12/3". The
			// faction label below uses the same key with faction-wide totals.
			this.numberTroop.text = this._localizer.GetLocalizedText("SECTORS_PANEL_TAB_DETAILS_LABEL_TROOP_FACTION", new string[]{nbTroops.ToString(), this.fullSector.MyTerritoriesCount.ToString()}, "{0}/{1}");

			this.numberTroopFaction.text = this._localizer.GetLocalizedText("SECTORS_PANEL_TAB_DETAILS_LABEL_TROOP_FACTION", new string[]{this.fullSector.FoSTotalTroopsCount.ToString(), this.fullSector.FoSTotalTerritoriesCount.ToString()}, "{0}/{1}");
		}

		/// <summary>
		/// Shows how far the faction is from the territory count needed to enter the leaderboard.
		/// </summary>
		public void OnLoadProgress ()
		{
			this.detailsMainTransform.gameObject.SetActive(false);
			this.progressMainTransform.gameObject.SetActive(true);

			// The second argument is the remaining count. With a threshold of 10 and 4 faction
			// territories, the arguments are "10" and "6".
			this.messageProgressMainLabel.text = this._localizer.GetLocalizedText("SECTORS_PANEL_TAB_DETAILS_PROGRESS_MESSAGE", new string[]{this._sectorProvider.MinTerritoryCountForLeaderboard.ToString(), (this._sectorProvider.MinTerritoryCountForLeaderboard - this.fullSector.FoSTotalTerritoriesCount).ToString()}, "Your faction needs to secure [000000]{0}[-] zones before enter in the battle for this sector's dominance! [000000]{1}[-] more zones to go...");

			this.progressBarProgressMainSliderLabel.text = this.fullSector.FoSTotalTerritoriesCount.ToString() + "/" + this._sectorProvider.MinTerritoryCountForLeaderboard.ToString();
			// Both sides are cast to float because integer division would give 0 for 4/10. With
			// the float casts the slider gets 0.4.
			this.progressBarProgressMainSlider.value = (float)this.fullSector.FoSTotalTerritoriesCount / (float)this._sectorProvider.MinTerritoryCountForLeaderboard;			
		}
		
		public void OnTouchRecruit (Transform transform)
		{
			SceneManager.GetInstance().LoadScene(SceneType.SceneTypeTroops, false);
		}

		public void OnTouchHelp (Transform transform)
		{
			// Closes the map side panels before opening a chat that is initialized with this
			// sector.
			MapLeftMenuUI.CloseAllSidePanels();
			SOLDERA.Map.ChatPanelUI chat = SOLDERA.Map.ChatPanelUI.Create();
			chat.InitMessageSector(this.fullSector);
		}

		public void OnTouchDetails (Transform transform)
		{						
			// The zone details handler below opens this same member details popup.
			PopupManager.GetInstance().CreatePopupSectorMemberDetails(this.fullSector);
		}

		public void OnTouchZoneDetails (Transform transform)
		{			
			PopupManager.GetInstance().CreatePopupSectorMemberDetails(this.fullSector);
		}

		public void OnTouchRewardTable (Transform transform)
		{			
			PopupManager.GetInstance().CreatePopupSectorRewardTable();
		}

		/// <summary>
		/// Needs fullSector to be non-null. Sets the list title for the faction's state, clears the
		/// old rows and adds new ones.
		/// </summary>
		public void OnLoadFactions ()
		{
			if (this.fullSector.StateOfMyFaction == SOLDERA.Map.FactionStateOnSector.IN_LEADERBOARD || this.fullSector.StateOfMyFaction == SOLDERA.Map.FactionStateOnSector.LEADER)
			{
				this.titleFactionsMainLabel.text = this._localizer.GetLocalizedText("SECTORS_PANEL_TAB_DETAILS_FACTIONS_TITLE_YOUR_OPPONENTS", "YOUR OPPONENTS");
			}
			else
			{
				this.titleFactionsMainLabel.text = this._localizer.GetLocalizedText("SECTORS_PANEL_TAB_DETAILS_FACTIONS_TITLE_TOP_FACTIONS", "CURRENT TOP FACTIONS");
			}

			// Each child is reparented before it is destroyed. Unity defers Destroy until the end
			// of the frame, so without the move childCount would never drop and this loop would
			// not end.
			while (this.listFactionsMainWidget.transform.childCount > 0)
			{
				Transform child = this.listFactionsMainWidget.transform.GetChild(0);
				child.parent = SOLDERA.Utility.NGUIUtility.GetInstance().GetTemporary();
				GameObject.Destroy(child.gameObject);
			}
		
			// Leaderboard state: the faction above, the player's own sector entry, and the faction
			// below, marked by the above and under flags.
			if (this.fullSector.StateOfMyFaction == SOLDERA.Map.FactionStateOnSector.IN_LEADERBOARD)
			{
				this.CreateSectorFactionItem(this.fullSector.FactionAbove, true, false, false);
				this.CreateSectorFactionItem(this.fullSector, false, false, false);
				this.CreateSectorFactionItem(this.fullSector.FactionUnder, false, true, false);
				this.leaderIconTransform.gameObject.SetActive(false);
				this.bannerTransform.gameObject.SetActive(false);
			}
			else if (this.fullSector.StateOfMyFaction == SOLDERA.Map.FactionStateOnSector.LEADER)
			{
				// Leader state: a null row flagged as leader comes first, then the player's own
				// entry and the faction below. The leader icon is shown.
				this.CreateSectorFactionItem(null, false, false, true);
				this.CreateSectorFactionItem(this.fullSector, false, false, false);
				this.CreateSectorFactionItem(this.fullSector.FactionUnder, false, true, false);
				this.leaderIconTransform.gameObject.SetActive(true);
				this.bannerTransform.gameObject.SetActive(false);
			}
			else
			{
				// Any other state: up to three leaderboard entries, stopping early at a null
				// entry. The banner stays visible only when no row was added.
				IEnumerator<SOLDERA.Map.IFactionOnSector> leaderboard = this.fullSector.LeaderboardFactions;
				int nbFactions = 0;
				this.leaderIconTransform.gameObject.SetActive(false);
				this.bannerTransform.gameObject.SetActive(true);

				if (leaderboard != null)
				{
					SOLDERA.Map.IFactionOnSector faction = null;
					// Rewinds the sector's enumerator, which a previous load may have left
					// advanced.
					leaderboard.Reset();
					while (leaderboard.MoveNext() && nbFactions < 3)
					{
						faction = leaderboard.Current;
						if (faction == null)
						{
							break;
						}

						this.CreateSectorFactionItem(faction, false, false, false);
						nbFactions++;
					}

					if (nbFactions != 0)
					{
						this.bannerTransform.gameObject.SetActive(false);
					}
				}
			}
		}

		/// <summary>
		/// A null faction gets an empty tag, so it matches the leader only if the leader tag is
		/// empty. A match turns the leader icon on, but nothing here turns it off, which is why
		/// OnLoadFactions sets the icon before adding rows.
		/// </summary>
		private void CreateSectorFactionItem (SOLDERA.Map.IFactionOnSector faction, bool above, bool under, bool leader)
		{
			string factionTag = string.Empty;

			if (faction != null)
			{
				factionTag = faction.FoSTag;
			}

			bool isLeader = false;
			if (this.fullSector.LeaderFactionTag != null)
			{
				// CompareTo returns 0 only when the two strings compare equal.
				isLeader = this.fullSector.LeaderFactionTag.CompareTo(factionTag) == 0;
			}

			if (isLeader == true)
			{
				this.leaderIconTransform.gameObject.SetActive(true);
			}

			GameObject go = GameObject.Instantiate(Resources.Load("Prefabs/UI/Sector/SectorFactionItemUI")) as GameObject;
			go.transform.parent = this.listFactionsMainWidget.transform;
			// Assigning a parent keeps the world scale and changes the local scale, so the scale
			// is reset to 1 under the list.
			go.transform.localScale = Vector3.one;
			SectorFactionItemUI item = go.GetComponent<SectorFactionItemUI>();
			item.SetData(faction, leader, above, under, this.fullSector);
			// Routes the row's confirmation to OnConfirmAttack, which receives the row itself.
			item.OnYes = this.OnConfirmAttack;
		}

		/// <summary>
		/// A shield whose end timestamp is still later than the current UTC time calls for a second
		/// confirmation. Without an active shield, the method subscribes to the fight result
		/// events, launches the fight by sector id and closes the row's attack popup at once.
		/// </summary>
		public void OnConfirmAttack(SectorFactionItemUI item)
		{
			this.lastItem = item;

			// shield
			if (this.fullSector.ShieldEndTimestampUtc > this._dateProvider.SafeNowTimestampUTC)
			{
				this.popupShield = PopupManager.GetInstance().CreatePopupSectorConfirmAttackWithShield(null);
				this.popupShield.OnYes = this.OnConfirmAttackWithShield;
				this.popupShield.OnNo = this.OnCancelAttackWithShield;
			}
			else
			{
				this.fullSector.AddEventListener("EVT_SECTOR_DID_LAUNCH_FIGHT", this.OnLaunchFightSuccess);
				this.fullSector.AddEventListener("EVT_SECTOR_LAUNCH_FIGHT_FAILED", this.OnLaunchFightFailed);
				this._sectorProvider.LaunchFightOnSector(this.fullSector.SectorId);

				this.lastItem.OnClosePopupAttack();
			}
		}

		/// <summary>
		/// The player accepted attacking through the shield. It hides the popup, then subscribes,
		/// launches and closes the row popup the same way as the unshielded path, and clears the
		/// stored row.
		/// </summary>
		public void OnConfirmAttackWithShield(Popup popup)
		{
			popup.Hide();
			this.popupShield = null;

			this.fullSector.AddEventListener("EVT_SECTOR_DID_LAUNCH_FIGHT", this.OnLaunchFightSuccess);
			this.fullSector.AddEventListener("EVT_SECTOR_LAUNCH_FIGHT_FAILED", this.OnLaunchFightFailed);
			this._sectorProvider.LaunchFightOnSector(this.fullSector.SectorId);

			this.lastItem.OnClosePopupAttack();
			this.lastItem = null;
		}

		/// <summary>
		/// The player declined. It drops the fight listeners, clears the stored row and hides the
		/// popup.
		/// </summary>
		public void OnCancelAttackWithShield(Popup popup)
		{
			this.fullSector.RemoveEventListener("EVT_SECTOR_DID_LAUNCH_FIGHT", this.OnLaunchFightSuccess);
			this.fullSector.RemoveEventListener("EVT_SECTOR_LAUNCH_FIGHT_FAILED", this.OnLaunchFightFailed);	
			this.lastItem = null;

			popup.Hide();
			this.popupShield = null;
		}

		/// <summary>
		/// The fight result handlers only write to the log.
		/// </summary>
		public void OnLaunchFightSuccess()
		{
			Debug.Log("FIGHT SUCCESS");
		}

		public void OnLaunchFightFailed()
		{
			Debug.Log("FIGHT FAILED");
		}

		public void OnTouchRefresh (Transform transform)
		{
			
		}

		/// <summary>
		/// Every selection reloads the tab from the current tab data.
		/// </summary>
		public override void OnSelect ()
		{
			base.OnSelect ();
			this.OnLoadMain();
		}

		public override void OnDeselect ()
		{
			base.OnDeselect ();
		}

		/// <summary>
		/// Hides a shield popup that is still open and removes this tab's listeners from the
		/// provider. When a sector was loaded, it also removes them from that sector, and only then
		/// calls the base teardown.
		/// </summary>
		public override void OnDestroy ()
		{

			if (this.popupShield != null)
			{
				this.popupShield.Hide();
				this.popupShield = null;
			}

			this._sectorProvider.RemoveEventListener("EVT_SECTOR_DID_REFRESH_FULL_DETAILS", this.OnRefreshSector);

			if (this.fullSector != null)
			{
				this.fullSector.RemoveEventListener("EVT_SECTOR_DID_LAUNCH_FIGHT", this.OnLaunchFightSuccess);
				this.fullSector.RemoveEventListener("EVT_SECTOR_LAUNCH_FIGHT_FAILED", this.OnLaunchFightFailed);
			}
			
			base.OnDestroy ();
		}
	}
}
