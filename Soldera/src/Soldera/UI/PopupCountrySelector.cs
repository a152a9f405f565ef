/*
 * Lets the player pick a country from a scrolling list and reports the choice. Awake sets the
 * title, brings the scroll view forward and registers this popup as the container's child
 * provider. Load then feeds every country from the factions provider into the container. The
 * container asks this class for each row's size, offset and pooled item, and wires each visible
 * row to OnSelectCountry. OnSelectCountry stores the country, fires OnSelect and hides the popup.
 */
using Faction;
using Com.NordeVo;
using Com.NordeVo.Localization;
using SOLDERA;
using SOLDERA.Map;
using SOLDERA.Primitive;
using SOLDERA.UI;
using SOLDERA.Utility;
using UnityEngine;
using Com.NordeVo.Core;

namespace SOLDERA.UI
{
	public class PopupCountrySelector : PopupMessage, UIScrollViewContainerChildProvider
	{
		public delegate void Callback(Popup popup);

		private Plugin plugin;

		private Transform root;
		private UIScrollView scrollView;
		private UIScrollViewContainer scrollViewContainer;
		private UIDragScrollView dragScrollView;

		public Callback OnSelect;

		private Country currentCountry;

		public override void Awake ()
		{
			base.Awake ();
			
			plugin = Plugin.Instance;
			
			root = gameObject.transform;

			// Title.

			string title = _localizer.GetLocalizedText ("POPUP_COUNTRY_SELECTOR_TITLE", "WHERE IS YOUR FACTION FROM");
			
			SetTitle (title);
			
			// Init scroll view.
			
			scrollView = root.GetComponentInChildren<UIScrollView> ();
			NGUITools.BringForward (scrollView.gameObject);
			
			dragScrollView = root.GetComponentInChildren<UIDragScrollView> ();
			NGUITools.BringForward (dragScrollView.gameObject);
			
			scrollViewContainer = root.GetComponentInChildren<UIScrollViewContainer> ();
			// Registration must happen before Load, which asks the container to build rows through
			// this provider.
			scrollViewContainer.SetChildrenProvider (this);
		}

		ILocalizer __localizer;
		ILocalizer _localizer {
			get {
				return __localizer != null ? __localizer : __localizer = plugin.GetGameActor<ILocalizer> ();
			}
		}

		/// <summary>
		/// When a provider is assigned to this public field beforehand, the getter returns it and
		/// skips the plugin lookup.
		/// </summary>
		public Faction.IFactionsProvider __factionsProvider = null;
		private Faction.IFactionsProvider _factionsProvider {
			get {
				return __factionsProvider != null ? __factionsProvider : __factionsProvider = plugin.GetGameActor<Faction.IFactionsProvider> ();
			}
		}
		
		public override void Load ()
		{
			base.Load ();

			System.Collections.Generic.IEnumerator<Country> countries = _factionsProvider.GetAllCountries ();

			System.Collections.Generic.IList<object> items = new System.Collections.Generic.List<object> ();

			// The enumerator is drained into a list of objects because the container takes untyped
			// items.
			while (countries.MoveNext ()) {
				items.Add (countries.Current);
			}

			scrollViewContainer.Load (items);

		}


		public void OnSelectCountry (PopupCountrySelectorItem item)
		{
			Country country = (Country)item.GetData ();
			// The country is stored before OnSelect fires, so the handler can read CurrentCountry.
			currentCountry = country;
			if (OnSelect != null) {
				OnSelect (this);
			}
			Hide ();
		}


		/********************************************************************/
		/*                                                                  */
		/* UIScrollViewContainerChildProvider methods.                      */
		/*                                                                  */
		/********************************************************************/
		
		public long GetChildID (object data, int index)
		{
			// Every row reports the same ID, 0.
			return 0L;
		}
		
		public Size GetChildSize (object data, int index)
		{
			Size size = Size.Zero ();
			size.height = PopupCountrySelectorItem.HEIGHT;
			return size;
		}
		
		public int GetChildOffset (object data, int index)
		{
			// The first row is offset by OFFSET_SOMEHWERE (30); every later row uses
			// OFFSET_COUNTRY (10).
			if (index == 0) {
				return PopupCountrySelectorItem.OFFSET_SOMEHWERE;
			}
			return PopupCountrySelectorItem.OFFSET_COUNTRY;
		}

		public Transform GetChildTransform (object data, int index)
		{
			// Rows come from the shared pool instead of being instantiated each time.
			return PoolUtility.GetInstance ().Pool (ZZConstants.FILENAME_POPUP_COUNTRY_SELECTOR_ITEM_UI_PREFAB).transform;
		}
		
		public void OnChildAppear (UIScrollViewContainerChild child, int index)
		{
			Transform transform = child.transform;
			PopupCountrySelectorItem item = transform.GetComponent<PopupCountrySelectorItem> ();
			// The callback is attached when a row appears and detached when it disappears, so a
			// pooled row that is reused elsewhere stops calling into this popup.
			item.OnSelect = OnSelectCountry;
		}
		
		public void OnChildDisappear (UIScrollViewContainerChild child, int index)
		{
			Transform transform = child.transform;
			PopupCountrySelectorItem item = transform.GetComponent<PopupCountrySelectorItem> ();
			item.OnSelect = null;
		}

		public Country CurrentCountry {
			get {
				return currentCountry;
			}
		}

		public override void OnDestroy ()
		{

			base.OnDestroy ();
		}
	}
}
