/*
 * Shows a faction summary row inside a scroll view: blazon, name, description, rank, prestige,
 * tag, member count, recruitment type and origin, with Join, Edit and Leave buttons. Awake caches
 * each label and button by child name, localizes the fixed captions and creates the blazon once.
 * SetData stores the faction and calls Load, which fills in the values. Load also decides which
 * buttons appear by comparing the shown faction with the player's own. Button touches go to the
 * OnJoin, OnEdit and OnLeave callbacks, with this header as argument.
 */
using UnityEngine;
using Com.NordeVo.Calls.Dto;

namespace SOLDERA.UI
{
	public class PopupUserFactionHeader : Map.UIScrollViewContainerChild
	{
		public delegate void Callback ( PopupUserFactionHeader header );

		private Com.NordeVo.Core.Plugin plugin;

		public static int HEIGHT = 160;

		/// <summary>
		/// When this is null, the getter below fetches the provider from the plugin and keeps it
		/// here.
		/// </summary>
		public Faction.IFactionsProvider __factionsProvider;

		private Transform root;
		private UIWidget rootWidget;
		
		private UIWidget blazonWidget;
		
		private UILabel nameLabel;
		private UILabel descriptionLabel;
		
		private UILabel rankLabel;
		private UILabel rankValueLabel;

		private UILabel prestigeLabel;
		private UILabel prestigeValueLabel;

		private UILabel tagLabel;
		private UILabel tagValueLabel;

		private UILabel membersLabel;
		private UILabel membersValueLabel;

		private UILabel recruitmentTypeLabel;
		private UILabel recruitmentTypeValueLabel;

		private UILabel originLabel;
		private UILabel originValueLabel;
		
		private Transform joinButtonTransform;
		private Transform editButtonTransform;
		private Transform leaveButtonTransform;

		private UIBlazon uiBlazon;

		public Callback OnJoin;
		public Callback OnLeave;
		public Callback OnEdit;

		private Com.NordeVo.Localization.ILocalizer __localizer;
		private Com.NordeVo.Localization.ILocalizer _localizer		{ get { return this.__localizer			!=  null ? this.__localizer			: this.__localizer			= this.plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer>(); } }

		private global::Faction.IFactionsProvider _factionsProvider				{ get { return this.__factionsProvider	!=  null ? this.__factionsProvider	: this.__factionsProvider	= this.plugin.GetGameActor<global::Faction.IFactionsProvider>(); } }

		public void Awake()
		{
			// The plugin must be assigned first because the localizer getter used for the captions
			// below reads it.
			plugin = Com.NordeVo.Core.Plugin.Instance;

			root = this.gameObject.transform;
			
			rootWidget = root.GetComponent<UIWidget>();
			
			blazonWidget = root.FindChild("Blazon").GetComponent<UIWidget>();
			
			// The null check keeps a single blazon instance. The prefab sits at the blazon
			// widget's origin with unit scale.
			if(uiBlazon == null)
			{
				GameObject blazonUI = Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject;
				blazonUI.transform.parent = blazonWidget.transform;
				blazonUI.transform.localPosition = Vector3.zero;
				blazonUI.transform.localScale = Vector3.one;
				uiBlazon = blazonUI.GetComponent<UIBlazon>();
			}
			nameLabel = root.FindChild("Name").GetComponent<UILabel>();
			descriptionLabel = root.FindChild("Description").GetComponent<UILabel>();
			
			rankLabel = root.FindChild("Rank").GetComponent<UILabel>();
			rankLabel.text = _localizer.GetLocalizedText("POPUP_FACTION_INFO_RANK", "Faction rank:");
			// Each value label is the Value child of its caption label, so captions are localized
			// once here and only values change in Load.
			rankValueLabel = root.FindChild("Rank").FindChild("Value").GetComponent<UILabel>();
			
			prestigeLabel = root.FindChild("PrestigePoints").GetComponent<UILabel>();
			prestigeLabel.text = _localizer.GetLocalizedText("POPUP_FACTION_INFO_PRESTIGE_POINTS", "Prestige points:");
			prestigeValueLabel = root.FindChild("PrestigePoints").FindChild("Value").GetComponent<UILabel>();
			
			tagLabel = root.FindChild("Tag").GetComponent<UILabel>();
			tagLabel.text = _localizer.GetLocalizedText("POPUP_FACTION_INFO_TAG", "Faction's tag:");
			tagValueLabel = root.FindChild("Tag").FindChild("Value").GetComponent<UILabel>();
			
			membersLabel = root.FindChild("Members").GetComponent<UILabel>();
			membersLabel.text = _localizer.GetLocalizedText("POPUP_FACTION_INFO_MEMBERS", "Members");
			membersValueLabel = root.FindChild("Members").FindChild("Value").GetComponent<UILabel>();
			
			recruitmentTypeLabel = root.FindChild("RecruitmentType").GetComponent<UILabel>();
			recruitmentTypeLabel.text = _localizer.GetLocalizedText("POPUP_FACTION_INFO_RECRUITMENT_TYPE", "Recruitment type:");
			recruitmentTypeValueLabel = root.FindChild("RecruitmentType").FindChild("Value").GetComponent<UILabel>();
			
			originLabel = root.FindChild("Origin").GetComponent<UILabel>();
			originLabel.text = _localizer.GetLocalizedText("POPUP_FACTION_INFO_ORIGIN", "Origin:");
			originValueLabel = root.FindChild("Origin").FindChild("Value").GetComponent<UILabel>();
			
			joinButtonTransform = root.FindChild("JoinButton");
			joinButtonTransform.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("BUTTON_JOIN", "JOIN");
			editButtonTransform = root.FindChild("EditButton");
			editButtonTransform.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("BUTTON_EDIT", "EDIT");
			leaveButtonTransform = root.FindChild("LeaveButton");
			leaveButtonTransform.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("BUTTON_LEAVE", "LEAVE");
		}

		public void Start ()
		{
		}
		
		/// <summary>
		/// Stretches the row to its parent widget's width each time it is enabled. It does nothing
		/// before Awake has set root or while the row has no parent.
		/// </summary>
		public void OnEnable()
		{			
			if(root == null || root.parent == null)
				return;
			
			Transform parentTransform = root.parent;
			UIWidget parentWidget = parentTransform.GetComponent<UIWidget>();
			rootWidget.width = parentWidget.width;
		}
		
		public override void SetData(object data)
		{ 
			base.SetData(data);
			Load ();
		}

		public void Load()
		{
			// With no data, Load returns early and the labels keep whatever they showed before.
			if(GetData() == null)
				return;

			Faction.IFaction faction = (Faction.IFaction)GetData();

			uiBlazon.SetData(faction.BlazonId);
			nameLabel.text = faction.FactionName;
			descriptionLabel.text = faction.FactionDesc;
			
			rankValueLabel.text = faction.FactionRank.ToString();
			prestigeValueLabel.text = faction.PrestigePoints.ToString();
			// The tag gets a leading hash, so tag ABC appears as #ABC.
			tagValueLabel.text = "#" + faction.FactionTag;

			// Shown as current over maximum, so 12 of 30 members gives 12/30.
			membersValueLabel.text = faction.MembersCount.ToString() + "/" + faction.MaxMembersCount.ToString();
			
			// Any recruitment type other than the three handled leaves the value label empty.
			string recruitType = string.Empty;
			if(faction.RecruitmentType == global::Faction.FactionRecruitmentType.OPEN)
				recruitType = _localizer.GetLocalizedText("POPUP_USER_FACTION_TAB_CREATE_FACTION_RECRUIT_MODE_OPEN", "Open for all");
			else if(faction.RecruitmentType == global::Faction.FactionRecruitmentType.INVITATION)
				recruitType = _localizer.GetLocalizedText("POPUP_USER_FACTION_TAB_CREATE_FACTION_RECRUIT_MODE_INVITE", "On invite");
			else if(faction.RecruitmentType == global::Faction.FactionRecruitmentType.CLOSED)
				recruitType = _localizer.GetLocalizedText("POPUP_USER_FACTION_TAB_CREATE_FACTION_RECRUIT_MODE_CLOSE", "Close");

			recruitmentTypeValueLabel.text = recruitType;

			originValueLabel.text = faction.FactionCountry.CountryName;

			// Players viewing their own faction see Leave, plus Edit only when their membership
			// allows editing. Players in another faction see no buttons. Players with no faction
			// see only Join, and only when the faction is not closed and the provider reports that
			// they own a faction vehicle.
			Faction.IFaction myFaction = _factionsProvider.MyFaction;
			if(myFaction != null)
			{
				if(myFaction.FactionTag == faction.FactionTag)
				{
					joinButtonTransform.gameObject.SetActive(false);
					if(myFaction.Me != null && myFaction.Me.CanEditFaction)
						editButtonTransform.gameObject.SetActive(true);
					else
						editButtonTransform.gameObject.SetActive(false);
					leaveButtonTransform.gameObject.SetActive(true);
				}
				else
				{
					joinButtonTransform.gameObject.SetActive(false);
					editButtonTransform.gameObject.SetActive(false);
					leaveButtonTransform.gameObject.SetActive(false);
				}
			}
			else
			{
				if(faction.RecruitmentType != global::Faction.FactionRecruitmentType.CLOSED && _factionsProvider.DoIOwnFactionVehicle)
				{
					joinButtonTransform.gameObject.SetActive(true);
				}
				else
					joinButtonTransform.gameObject.SetActive(false);
				editButtonTransform.gameObject.SetActive(false);
				leaveButtonTransform.gameObject.SetActive(false);

			}
			
			// Raises the row's widget depth with NGUITools so it draws above its siblings after
			// the refresh.
			NGUITools.BringForward(this.gameObject);
		}
		
		/// <summary>
		/// Each touch handler forwards to its callback only when one is assigned.
		/// </summary>
		public void OnTouchEdit(Transform transform)
		{
			if(OnEdit != null)
				OnEdit( this );
		}
		
		public void OnTouchJoin(Transform transform)
		{
			if(OnJoin != null)
				OnJoin( this );
		}
		
		public void OnTouchLeave(Transform transform)
		{
			if(OnLeave != null)
				OnLeave( this );
		}
		
		public override void Reset()
		{			
			base.Reset();
		}
		
		/// <summary>
		/// Destruction runs Reset, which here only calls the base class.
		/// </summary>
		public void OnDestroy()
		{
			Reset();
		}
	}
}
