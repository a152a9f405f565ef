/*
 * Carries a toast request: a localization key, a label colour, a default text and optional format
 * arguments. Set fills all four fields and returns the same instance for chaining, and Clean
 * resets them to null and white.
 */
using UnityEngine;
using Com.NordeVo.Core.Event;


namespace Com.NordeVo.Toast
{
	public class ToastEvent : IEventData
	{
		public const string EVT_TOAST_CTRL_SHOW_MESSAGE = "EVT_TOAST_CTRL_SHOW_MESSAGE";

        public string LocalizedLabelKey;
		public Color colorLabel;
        public string DefaultLocalizedValue;
        public object[] InjectedValues;

		public ToastEvent()
		{
		}

		public ToastEvent Set(string localizedLabelKey, Color colorLabel, string defaultLocalizedValue = null, object[] injectedValues = null)
		{
			this.LocalizedLabelKey = localizedLabelKey;
			this.DefaultLocalizedValue = defaultLocalizedValue;
            this.InjectedValues = injectedValues;
			this.colorLabel = colorLabel;

			return this;
		}

		public void Clean()
		{
			this.Set(null, Color.white, null, null);
		}
	}
}
