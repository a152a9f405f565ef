/*
 * A scrolling-list row that shows one sector member's grade, name, faction role, level, distance
 * to the sector centre, last activity, and either troop or territory figures. Awake looks up and
 * keeps every child widget once. SetData stores the row's data through the base class and then
 * calls Load, which reads that data as IUserOnSector and fills the widgets. Distance and
 * last-activity text come from command objects sent on the front dispatcher, and their result
 * fields are read as soon as DispatchEvent returns. Touches go to the OnSelect callback, which
 * Reset clears.
 */
using UnityEngine;
using Com.NordeVo.Utility;
using SOLDERA.Utility;
using SOLDERA.Sound;
using SOLDERA;
using Faction;
using SOLDERA.Map;
using Com.NordeVo.Core;
using Leaderboard.Grade;
using Com.NordeVo.Localization;

namespace SOLDERA.UI
{
	public class SectorMemberDetailItemUI : UIScrollViewContainerChild
	{
		public static int HEIGHT = 56;

		private Transform root;
		private UIWidget rootWidget;

		private GameObject troopPanel;
		private GameObject zonesPanel;

		private UILabel rank;
		private UISprite league;
		private UILabel username;
		private UILabel grade;

		private UILabel level;

		private UILabel distanceLabel;
		private UILabel lastConnectionLabel;
		
		private UILabel distance;
		private UILabel lastConnection;

		private UILabel numberTroop;
		private UISprite iconTroop;
		private UIRatingBar levelTroop;

		private UILabel numberZone;

		/// <summary>
		/// Called with this row when it is touched. Reset sets it to null, so a reused or destroyed
		/// row no longer reaches an old handler.
		/// </summary>
		public Callback OnSelect = null;

		/*
		 * INIT
		 */
		public void Awake () 
		{
			root = gameObject.transform;
			rootWidget = root.GetComponent<UIWidget> ();

			troopPanel = root.FindChild ("Troop").gameObject;
			zonesPanel = root.FindChild ("Zones").gameObject;

			rank = NGUIUtility.GetInstance ().Find (root, "Rank").GetComponent<UILabel> ();
			league = NGUIUtility.GetInstance ().Find (root, "League").GetComponent<UISprite> ();
			username = NGUIUtility.GetInstance ().Find (root, "Username").GetComponent<UILabel> ();
			grade = NGUIUtility.GetInstance ().Find (root, "Grade").GetComponent<UILabel> ();
			
			level = NGUIUtility.GetInstance ().Find (root, "Level").GetComponent<UILabel> ();
			
			distanceLabel = NGUIUtility.GetInstance ().Find (root, "DistanceLabel").GetComponent<UILabel> ();
			lastConnectionLabel = NGUIUtility.GetInstance ().Find (root, "LastConnectionLabel").GetComponent<UILabel> ();
			
			distance = NGUIUtility.GetInstance ().Find (root, "Distance").GetComponent<UILabel> ();
			lastConnection = NGUIUtility.GetInstance ().Find (root, "LastConnection").GetComponent<UILabel> ();

			// The two caption labels are localized only once, here. Load sets only the value
			// labels next to them.
			distanceLabel.text = _localizer.GetLocalizedText ("SECTORS_PANEL_MEMBER_DETAILS_DISTANCE_LABEL", "Distance:");
			lastConnectionLabel.text = _localizer.GetLocalizedText ("SECTORS_PANEL_MEMBER_DETAILS_LAST_CONNECTION_LABEL", "Last Activity:");
			
			numberTroop = NGUIUtility.GetInstance ().Find (root, "NumberTroop").GetComponent<UILabel> ();
			iconTroop = NGUIUtility.GetInstance ().Find (root, "IconTroop").GetComponent<UISprite> ();
			levelTroop = NGUIUtility.GetInstance ().Find (root, "LevelTroop").GetComponent<UIRatingBar> ();

			numberZone = NGUIUtility.GetInstance ().Find (root, "NumberZone").GetComponent<UILabel> ();

			// The zones panel starts hidden. Load decides on every call which of the troop or
			// zones panel is shown.
			zonesPanel.SetActive (false);
		}

		private ISectorProvider __sectorProvider = null;
		/// <summary>
		/// The three lazy properties get their actor from Plugin on first use and keep it. A null
		/// result is not stored, so the lookup is tried again on the next access.
		/// </summary>
		private ISectorProvider _sectorProvider 
		{
			get 
			{
				if(__sectorProvider != null)
					return __sectorProvider;

				return __sectorProvider = Plugin.Instance.GetGameActor<ISectorProvider>();
			}
		}

		private IGradeManager __gradeProvider = null;
		private IGradeManager _gradeProvider 
		{
			get 
			{
				if(__gradeProvider != null)
					return __gradeProvider;
				
				return __gradeProvider = Plugin.Instance.GetGameActor<IGradeManager>();
			}
		}
		
		private ILocalizer __localizer = null;
		private ILocalizer _localizer 
		{
			get 
			{
				if(__localizer != null)
					return __localizer;

				return __localizer = Plugin.Instance.GetGameActor<ILocalizer>();
			}
		}

		public void OnEnable ()    
		{
			// The row is left alone until Awake has set root and the row has a parent. After that,
			// each enable stretches the row to its parent widget's width.
			if (root == null || root.parent == null)
			    return;

			Transform tmpRoot = root.parent;

			UIWidget rootParentWidget = tmpRoot.GetComponent<UIWidget>();

			rootWidget.width = rootParentWidget.width;
		}

		public override void SetData (object data)
		{
			base.SetData (data);

			Load();
		}

		public void Load ()
		{
			// Load expects SetData to have stored an IUserOnSector.
			IUserOnSector data = GetData() as IUserOnSector;

			// When the player's faction is in the selected sector's leaderboard or leads it, the
			// row shows troops. Any other state shows the zone count instead.
			if(_sectorProvider.SelectedSector.StateOfMyFaction == FactionStateOnSector.IN_LEADERBOARD || _sectorProvider.SelectedSector.StateOfMyFaction == FactionStateOnSector.LEADER)
			{
				troopPanel.SetActive(true);
				zonesPanel.SetActive(false);
			}
			else
			{
				troopPanel.SetActive(false);
				zonesPanel.SetActive(true);
			}

			// A negative grade index means the member has no grade, so the rank text is cleared
			// and a placeholder sprite is used. SubdivisionIndex is zero-based, so an index of 2
			// is passed as 3.
			if(data.UoSGradeIndex >= 0) 
			{
				IGrade grade = _gradeProvider.GetGradeData(data.UoSGradeIndex);
				rank.text = StringUtility.DuplicateJoin("I", grade.SubdivisionIndex + 1);
				league.spriteName = grade.SpriteId;
			} 
			else 
			{
				rank.text = string.Empty;
				league.spriteName = "grade_empty";
			}
			
			username.text = data.UoSName;

			// A role with no matching case leaves the label with whatever text the row held
			// before.
			switch (data.UoSRole)
			{
				case FactionUserRole.RECRUIT:
				{
					grade.text = _localizer.GetLocalizedText ("LABEL_ROLE_RECRUIT", "[75F3F5]Recruit[-]");
					break;
				}
				case FactionUserRole.MEMBER:
				{
					grade.text = _localizer.GetLocalizedText ("LABEL_ROLE_MEMBER", "[75F3F5]Member[-]");
					break;
				}
				case FactionUserRole.LIEUTENANT:
				{
					grade.text = _localizer.GetLocalizedText ("LABEL_ROLE_LIEUTENANT", "[75F3F5]Lieutenant[-]");
					break;
				}
				case FactionUserRole.LEADER:
				{
					grade.text = _localizer.GetLocalizedText ("LABEL_ROLE_LEADER", "[75F3F5]Leader[-]");
					break;
				}
			}

			// The XP level is zero-based for display, so a UoSXpLevel of 0 shows as "1".
			level.text = (data.UoSXpLevel + 1).ToString();

			// The member's axial q and r coordinates are wrapped in a command. The dispatcher
			// handler fills in DistanceString, which is read right after the dispatch.
			CmdGeoCoordinatesToSectorCenterEvent cmdDistance = new CmdGeoCoordinatesToSectorCenterEvent(new Map.Utils.SectorCoordQr(data.UoSCoord.qDouble, data.UoSCoord.rDouble), true);
			Plugin.Instance.FrontDispatcher.DispatchEvent("EVT_CTR_GEOCOORDINATES_TO_SECTOR_CENTER_PROCESS_DATA", cmdDistance);
			
			distance.text = _localizer.GetLocalizedText ("SECTORS_PANEL_MEMBER_DETAILS_DISTANCE_TO_CENTER", new string[] { cmdDistance.DistanceString }, "[75F3F5]{0}[-]");

			// The one timestamp goes in a one-element array, so Strings[0] holds the text for it.
			TimeToStringEvent cmdMyLastConnection = new TimeToStringEvent(new long[] { data.UoSLastConnexionTimestampUtc });
			Plugin.Instance.FrontDispatcher.DispatchEvent("EVT_CTR_TIME_TO_STRING_PROCESS_DATA", cmdMyLastConnection);
			
			lastConnection.text = _localizer.GetLocalizedText ("SECTORS_PANEL_MEMBER_DETAILS_LAST_CONNECTION", new string[] { cmdMyLastConnection.Strings[0] }, "[75F3F5]{0}[-]");									

			// Fallback format "{0}/{1}" shows soldiers against territories. A member with no
			// troops and 3 territories shows "0/3".
			numberTroop.text = _localizer.GetLocalizedText ("SECTORS_PANEL_MEMBER_DETAILS_LABEL_TROOP", new string[] { data.UoSTroops != null ? data.UoSTroops.SoldiersCount.ToString() : "0", data.UoSTerritoriesCount.ToString() },"{0}/{1}");

			// Each known troop type sets its portrait and sets the rating to TroopLevelIndex + 1.
			// When there are no troops or the type is unknown, levelTroop.rate is not set, so it
			// keeps its earlier value.
			if (data.UoSTroops == null) 
			{
				iconTroop.spriteName = "troop_portrait_empty";
			} 
			else 
			{
				switch(data.UoSTroops.TroopType)
				{
					case Troops.TroopType.SOLDIER:
					{
						iconTroop.spriteName = "troop_portrait_soldier_0";

						levelTroop.rate = data.UoSTroops.TroopLevelIndex + 1;
						break;
					}
					case Troops.TroopType.HUNTER:
					{
						iconTroop.spriteName = "troop_portrait_hunter_0";
						
						levelTroop.rate = data.UoSTroops.TroopLevelIndex + 1;
						break;
					}
					case Troops.TroopType.LUMBERJACK:
					{
						iconTroop.spriteName = "troop_portrait_lumberjack_0";
						
						levelTroop.rate = data.UoSTroops.TroopLevelIndex + 1;
						break;
					}
					case Troops.TroopType.BLACKSMITH:
					{
						iconTroop.spriteName = "troop_portrait_blacksmith_0";
						
						levelTroop.rate = data.UoSTroops.TroopLevelIndex + 1;
						break;
					}
					case Troops.TroopType.ENGINEER:
					{
						iconTroop.spriteName = "troop_portrait_engineer_0";
						
						levelTroop.rate = data.UoSTroops.TroopLevelIndex + 1;
						break;
					}
					default:
					{
						iconTroop.spriteName = "troop_portrait_empty";
						break;
					}
				}
			}

			numberZone.text = data.UoSTerritoriesCount.ToString();
		}
		
		/// <summary>
		/// The touched transform is ignored, and the callback receives this row.
		/// </summary>
		public void OnTouch (Transform transform) 
		{
			if (OnSelect != null) 
			{
				OnSelect.Invoke (this);
			}
		}

		public override void Reset()
		{
			base.Reset();

			OnSelect = null;
		}

		/// <summary>
		/// Clears OnSelect through Reset when the row is destroyed.
		/// </summary>
		public void OnDestroy()
		{
			this.Reset();
		}
		
		public delegate void Callback(SectorMemberDetailItemUI item);
	}
}
