/*
 * Asks the player to associate the device through GPGS. Awake finds the Suggestion label and
 * OpenButton under the popup root, and Load fills the title, message, suggestion and button with
 * localized text. Tapping Open calls OnOpen, if it is set, then hides the popup, and OnDestroy
 * clears the callback.
 */
using UnityEngine;

namespace SOLDERA.UI {
	/**
	 *	Confirmation popup for messages
	 */
	public class PopupDeviceAssociate : PopupMessage {

		public delegate void Callback(Popup popup);
		/** Called when the user tap on 'Open' button */
		public Callback OnOpen;

		/// <summary>
		/// root, suggestion and openButton are found by name in Awake, so Load must run after
		/// Awake.
		/// </summary>
		private Transform root;
		private Transform suggestion;
		private Transform openButton;
		private Com.NordeVo.Localization.ILocalizer localizer;

		/**
		 * Constructor
		 */
		public PopupDeviceAssociate() : base()
		{
		}

		//================================================================================
		// Life Cycle
		//================================================================================

		/**
		 * Called on popup initialization
		 */
		public override void Awake() {
			base.Awake();
			localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>();

			this.root = this.gameObject.transform;
			this.suggestion = SOLDERA.Utility.NGUIUtility.GetInstance().Find (this.root, "Suggestion");
			this.openButton = SOLDERA.Utility.NGUIUtility.GetInstance().Find(this.root, "OpenButton");
		}
		
		/**
		 * Called on the popup ready to be loaded.
		 */
		public override void Load()
		{
			// base.Load runs first, then SetTitle and SetMessage overwrite the title and message
			// with the association texts.
			base.Load ();

			this.SetTitle ( localizer.GetLocalizedText("POPUP_DEVICE_ASSOCIATE_TITLE", "ASSOCIATE DEVICE"));
			this.SetMessage ( localizer.GetLocalizedText("POPUP_DEVICE_ASSOCIATE_MESSAGE_GPGS", "Device is not connected to the GPGS"));
			this.suggestion.GetComponent<UILabel>().text = localizer.GetLocalizedText("POPUP_DEVICE_ASSOCIATE_SUGGESTION_GPGS", "Connect to the GPGS to associate your device. Launch the application GPGS and connect, then retry.");
			this.openButton.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText ("POPUP_DEVICE_ASSOCIATE_BUTTON_OPEN_GPGS", "Open GPGS");
		}

		/**
		 * Called when 'Open' button is tapped
		 * 
		 * @param button
		 */
		public void OnTouchOpen(Transform transform)
		{
			// The callback runs before Hide is called, and the popup hides whether or not a
			// callback is set.
			if(this.OnOpen!=null) 
			{
				this.OnOpen(this);
			}
			this.Hide();
		}

		/**
		 *	Release memory
		 */
		override public void OnDestroy()
		{
			// Dropping the callback before the base teardown means the popup no longer holds the
			// caller's handler.
			this.OnOpen = null;

			base.OnDestroy();
		}
	}
}
