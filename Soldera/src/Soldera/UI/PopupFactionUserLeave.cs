/*
 * Shows a popup asking the player to confirm leaving a faction. The faction object itself is
 * passed as popup data, not a tag. Awake caches the label and container transforms by name. Load
 * fills the title, question, faction name, description, blazon and button texts from that object.
 * Yes and No touches go to the OnYes and OnNo callbacks, which OnDestroy clears.
 */
using UnityEngine;
using Com.NordeVo.Localization;

namespace SOLDERA.UI
{
	public class PopupFactionUserLeave : PopupBasic
	{
		// Delegates
		public delegate void Callback ( Popup popup );
		
		// Datas
		private Com.NordeVo.Core.Plugin __plugin;
		/// <summary>
		/// Caches the plugin singleton on first access, and the factions provider getter below goes
		/// through it.
		/// </summary>
		private Com.NordeVo.Core.Plugin _plugin{ get{ return __plugin != null ? __plugin : __plugin = Com.NordeVo.Core.Plugin.Instance; } }
		
		private ILocalizer localizer;
		private Transform root;
		private Transform question;
		private Transform blazon;
		private Transform factionName;
		private Transform factionDesc;
		private Transform noButton;
		private Transform yesButton;

		public Callback OnNo;
		public Callback OnYes;

		public Faction.IFactionsProvider __factionsProvider;
		private Faction.IFactionsProvider _factionsProvider
		{
			get
			{
				if(__factionsProvider != null)
					return __factionsProvider;
				return __factionsProvider = _plugin.GetGameActor<Faction.IFactionsProvider>();
			}
		}
		
		// Functions
		public override void Awake()
		{
			base.Awake ();
			
			root = gameObject.transform;
			question = Utility.NGUIUtility.GetInstance().Find(root, "Question");
			blazon = Utility.NGUIUtility.GetInstance().Find(root, "BlazonContainer");
			factionName = Utility.NGUIUtility.GetInstance().Find(root, "FactionName");
			factionDesc = Utility.NGUIUtility.GetInstance().Find(root, "Description");
			noButton = Utility.NGUIUtility.GetInstance().Find(root, "NoLabel");
			yesButton = Utility.NGUIUtility.GetInstance().Find(root, "YesLabel");
			// Load uses this localizer without a null check, so it must be available when Awake
			// runs.
			localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
		}
		
		public override void Load()
		{
			base.Load ();
			
			SetTitle(localizer.GetLocalizedText("POPUP_FACTION_USER_LEAVE_TITLE", "LEAVE THIS FACTION"));
			question.GetComponent<UILabel>().text = localizer.GetLocalizedText("POPUP_FACTION_USER_LEAVE_QUESTION", "Do you really want to leave");

			// Unlike the join popup, the data must already be a faction object, and a tag string
			// would fail this cast.
			Faction.IFaction faction = (Faction.IFaction)GetData();
			factionName.GetComponent<UILabel>().text = faction.FactionName;
			factionDesc.GetComponent<UILabel>().text = faction.FactionDesc;
			// The blazon prefab is placed at the container's origin with unit scale and given the
			// faction's blazon id.
			GameObject blazonUI = Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject;
			blazonUI.transform.parent = blazon;
			blazonUI.transform.localPosition = Vector3.zero;
			blazonUI.transform.localScale = Vector3.one;
			UIBlazon uiBlazon = blazonUI.GetComponent<UIBlazon>();
			uiBlazon.SetData(faction.BlazonId);

			noButton.GetComponent<UILabel>().text = localizer.GetLocalizedText("BUTTON_NO", "NO");
			yesButton.GetComponent<UILabel>().text = localizer.GetLocalizedText("BUTTON_YES", "YES");
		}
		
		public void OnTouchNo(Transform transform)
		{
			if(OnNo != null)
				OnNo(this);
		}
		
		public void OnTouchYes(Transform transform)
		{
			if(OnYes != null)
				OnYes(this);
		}
		
		/// <summary>
		/// Clearing the callbacks drops the references to the owner's handlers before the base
		/// teardown.
		/// </summary>
		public override void OnDestroy()
		{
			OnNo = null;
			OnYes = null;
			
			base.OnDestroy ();
		}
	}
}
