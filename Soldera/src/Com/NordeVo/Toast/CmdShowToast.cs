/*
 * Controller that turns a ToastEvent into an on-screen toast: it localizes the event's key through
 * the ILocalizer, passing the injected values when there are any and the default value, then hands
 * the text and the event's label colour to ToastManager.CreateToast.
 */
using UnityEngine;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;


namespace Com.NordeVo.Toast
{
	public class CmdShowToast : BasicController
	{
		private ToastManager _toastManager;
		private ILocalizer _localizer;

		public CmdShowToast(ToastManager toastManager, ILocalizer localizer)
		{
			this._toastManager = toastManager;
			this._localizer = localizer;
		}

		/// <summary>
		/// The eventType argument is not read. Null data, data that is not a ToastEvent, or a null
		/// key does nothing. After the toast is created the event is cleaned, so its fields read
		/// null and white afterwards.
		/// </summary>
		public override void HandleEvent(string eventType, IEventData data)
		{
			if (data == null)
			{
				return;
			}

			if (!(data is ToastEvent))
			{
				return;
			}

			ToastEvent evtToastEvent = (ToastEvent) data;

			if (evtToastEvent.LocalizedLabelKey == null)
			{
				return;
			}

			string strLabel;

			if (evtToastEvent.InjectedValues == null)
			{
				strLabel = this._localizer.GetLocalizedText(evtToastEvent.LocalizedLabelKey, evtToastEvent.DefaultLocalizedValue);
			}
			else
			{
				strLabel = this._localizer.GetLocalizedText(evtToastEvent.LocalizedLabelKey, evtToastEvent.InjectedValues, evtToastEvent.DefaultLocalizedValue);
			}

			this._toastManager.CreateToast(strLabel, evtToastEvent.colorLabel);

			evtToastEvent.Clean();
		}

        public override void Dispose()
		{
			if (this._toastManager != null)
			{
				this._toastManager = null;
				this._localizer = null;
			}

			base.Dispose();
		}
	}
}
