/*
 * Tells the player that playing on several devices needs a GPGS connection. Awake finds the
 * Suggestion label and OkButton under the popup root, and Load fills the title, message,
 * suggestion and an OK button from the localizer. Tapping OK calls OnOk, if it is set, then hides
 * the popup, and OnDestroy clears the callback.
 */
using UnityEngine;

namespace SOLDERA.UI {
	/**
	 *	Information popup for messages
	 */
	public class PopupDeviceSyncronization : PopupMessage {

		public delegate void Callback(Popup popup);
		/** Called when the user tap on 'OK' button */
		public Callback OnOk;

		/// <summary>
		/// root, suggestion and okButton are found by name in Awake, so Load must run after Awake.
		/// </summary>
		private Transform root;
		private Transform suggestion;
		private Transform okButton;
		private Com.NordeVo.Localization.ILocalizer localizer;

		/**
		 * Constructor
		 */
		public PopupDeviceSyncronization() : base()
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
			this.okButton = SOLDERA.Utility.NGUIUtility.GetInstance().Find(this.root, "OkButton");
		}
		
		/**
		 * Called on the popup ready to be loaded.
		 */
		public override void Load()
		{
			// base.Load runs first, then SetTitle and SetMessage overwrite the title and message
			// with the synchronization texts.
			base.Load ();
			
			this.SetTitle ( localizer.GetLocalizedText("POPUP_DEVICE_SYNCHRONIZATION_TITLE", "ASSOCIATE DEVICE"));
			this.SetMessage ( localizer.GetLocalizedText("POPUP_DEVICE_SYNCHRONIZATION_MESSAGE_GPGS", "Synchronisation with GPGS."));
			this.suggestion.GetComponent<UILabel>().text = localizer.GetLocalizedText("POPUP_DEVICE_SYNCHRONIZATION_SUGGESTION_GPGS", "To play on different iOS devices, you must be connected to GPGS on this device.\n\nThen, connect to GPGS with the other device. Your progress will be saved automatically.");
			this.okButton.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText ("BUTTON_OK", "OK");
		}
		
		/**
		 * Called when 'OK' button is tapped
		 */
		public void OnTouchOk(Transform transform)
		{
			// The callback runs before Hide is called, and the popup hides whether or not a
			// callback is set.
			if(this.OnOk!=null) 
			{
				this.OnOk(this);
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
			this.OnOk = null;

			base.OnDestroy();
		}
	}
}
