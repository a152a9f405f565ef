/*
 * Shows a popup asking the player to join one faction, given as a tag string in the popup data.
 * Load looks the faction up through the factions provider. While the faction is missing, the main
 * panel is replaced by a loader that shows a spinner during loading, or an error message with a
 * retry button otherwise. Provider update events re-run Load, and error events switch to the retry
 * state. Yes and No touches go to the OnYes and OnNo callbacks, which OnDestroy clears along with
 * the event listeners.
 */
using UnityEngine;

namespace SOLDERA.UI
{
	public class PopupFactionUserJoin : PopupBasic
	{
		// Delegates
		public delegate void Callback ( Popup popup );
		
		// Datas
		private Com.NordeVo.Localization.ILocalizer localizer;
		private Transform root;
		private Transform mainTransform;
		private Transform question;
		private Transform blazon;
		private Transform factionName;
		private Transform factionDesc;
		private Transform noButton;
		private Transform yesButton;
		private Transform loaderTransform;
		private Transform loaderAnimation;
		private Transform loaderMessage;
		private Transform loaderButton;

		public Callback OnNo;
		public Callback OnYes;

		/// <summary>
		/// When this is null, the getter below fetches the provider from the plugin on first access
		/// and keeps it here, so a provider assigned beforehand is used instead.
		/// </summary>
		public Faction.IFactionsProvider __factionsProvider;
		private Faction.IFactionsProvider _factionsProvider
		{
			get
			{
				if(__factionsProvider != null)
					return __factionsProvider;
				return __factionsProvider = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Faction.IFactionsProvider>();
			}
		}
			
		// Functions
		public override void Awake()
		{
			base.Awake ();

			root = gameObject.transform;
			mainTransform = Utility.NGUIUtility.GetInstance().Find(root, "Main");
			question = Utility.NGUIUtility.GetInstance().Find(root, "Question");
			blazon = Utility.NGUIUtility.GetInstance().Find(root, "BlazonContainer");
			factionName = Utility.NGUIUtility.GetInstance().Find(root, "FactionName");
			factionDesc = Utility.NGUIUtility.GetInstance().Find(root, "Description");
			noButton = Utility.NGUIUtility.GetInstance().Find(root, "NoLabel");
			yesButton = Utility.NGUIUtility.GetInstance().Find(root, "YesLabel");
			// The localizer is fetched before the loader labels are set just below, because those
			// lines read it.
			localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
			loaderTransform = Utility.NGUIUtility.GetInstance().Find(root, "Loader");
			// The spinner, message and retry button are found as direct children of the Loader
			// node, not through the utility search used above.
			loaderAnimation = loaderTransform.FindChild("Animation");
			loaderMessage = loaderTransform.FindChild("Message");
			loaderButton = loaderTransform.FindChild("Button");

			loaderMessage.GetComponent<UILabel>().text = localizer.GetLocalizedText("ERROR_OCCURED", "Error occured.");
			loaderButton.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_RETRY", "RETRY");
			// These subscriptions drive OnFactionUpdate and OnFactionError, and OnDestroy removes
			// the same pair.
			_factionsProvider.AddEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdate);
			_factionsProvider.AddEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
		}
		
		/// <summary>
		/// The retry flag picks the loader state: false shows only the spinner, and true shows only
		/// the error message and retry button. All three parts are switched off first so the
		/// previous state never stays visible.
		/// </summary>
		public void OnShowLoader(bool retry)
		{
			mainTransform.gameObject.SetActive(false);
			loaderTransform.gameObject.SetActive(true);
			loaderAnimation.gameObject.SetActive(false);
			loaderMessage.gameObject.SetActive(false);
			loaderButton.gameObject.SetActive(false);
			if(!retry)
				loaderAnimation.gameObject.SetActive(true);
			else
			{				
				loaderMessage.gameObject.SetActive(true);
				loaderButton.gameObject.SetActive(true);
			}
		}
		
		
		public void OnHideLoader()
		{
			mainTransform.gameObject.SetActive(true);
			loaderTransform.gameObject.SetActive(false);
		}
		
		public override void Load()
		{
			base.Load ();
			
			// if localizer is available
			if(localizer != null)
			{
				SetTitle(localizer.GetLocalizedText("POPUP_FACTION_USER_JOIN_TITLE", "JOIN THIS FACTION"));
				if(null != question)
					question.GetComponent<UILabel>().text = localizer.GetLocalizedText("POPUP_FACTION_USER_JOIN_QUESTION", "Do you want to join");
				if(null != noButton)
					noButton.GetComponent<UILabel>().text = localizer.GetLocalizedText("BUTTON_NO", "NO");
				if(null != yesButton)
					yesButton.GetComponent<UILabel>().text = localizer.GetLocalizedText("BUTTON_YES", "YES");
			}

			string factionTag = (string)GetData();
			Faction.IFactionDataProvider faction = _factionsProvider.GetFaction( factionTag );
			if( faction == null )
			{
				// While loading, an update event is expected, so the spinner is shown. Otherwise
				// the error state lets the player retry.
				if( _factionsProvider.IsLoadingFactions )
					OnShowLoader(false);
				else
					OnShowLoader(true);
				return;
			}
			OnHideLoader();
			factionName.GetComponent<UILabel>().text = faction.FactionName;
			factionDesc.GetComponent<UILabel>().text = faction.FactionDesc;
			// The blazon prefab is placed under the blazon container with zero position and unit
			// scale, so it sits at the container's origin at its own size.
			GameObject blazonUI = Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject;
			if(null != blazonUI)
			{
				blazonUI.transform.parent = blazon;
				blazonUI.transform.localPosition = Vector3.zero;
				blazonUI.transform.localScale = Vector3.one;
				UIBlazon uiBlazon = blazonUI.GetComponent<UIBlazon>();
				uiBlazon.SetData(faction.BlazonId);
			}
		}

		/// <summary>
		/// Re-running Load on each provider update moves the popup from loader to content once the
		/// faction becomes available.
		/// </summary>
		public void OnFactionUpdate( Com.NordeVo.Core.Event.IEventDispatcher target )
		{
			Load();
		}

		public void OnFactionError( Com.NordeVo.Core.Event.IEventDispatcher target )
		{
			OnShowLoader(true);
		}
		
		/// <summary>
		/// Retry repeats the lookup in Load, so the result depends on the provider's state at that
		/// moment.
		/// </summary>
		public void OnTouchRetry(Transform transform)
		{
			Load();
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
		/// Callbacks are dropped and listeners removed before the base teardown, so no provider
		/// event reaches this popup after it is destroyed.
		/// </summary>
		public override void OnDestroy()
		{
			OnNo = null;
			OnYes = null;

			if( _factionsProvider != null )
			{
				_factionsProvider.RemoveEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdate);
				_factionsProvider.RemoveEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
			}
			
			base.OnDestroy ();
		}
	}
}
