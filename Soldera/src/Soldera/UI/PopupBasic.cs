/*
 * Base popup with a title, an icon and a cancel button. Cancelling runs the OnCancel callback and
 * then hides the popup. Awake routes background touches to OnTouchBackground, which cancels only
 * when this popup is on top and background cancelling is enabled.
 */
using UnityEngine;
using Com.NordeVo.Localization;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Faction;
using Analytics;
using HQ;
using SOLDERA.Loader;
using SOLDERA.HQ;
using SOLDERA.Utility;

namespace SOLDERA.UI
{
	public class PopupBasic : Popup
	{
		public delegate void CancelCallback(Popup popup);

		public UILabel title;
		public UISprite icon;
		public UIButton cancel;
		public CancelCallback OnCancel;
		/// <summary>
		/// True by default, so a backdrop touch cancels unless this is switched off.
		/// </summary>
		public bool cancelOnTouchBackground = true;

		public PopupBasic()
		{
		}

		public override void Awake()
		{
			base.Awake();
			// PopupBackground.OnTouch calls this delegate, so a touch on the backdrop reaches
			// OnTouchBackground.
			OnBackground = new Callback(OnTouchBackground);
		}

		public void SetTitle(string title)
		{
			this.title.text = title;
		}

		public void SetShowCancelButton(bool show)
		{
			this.cancel.gameObject.SetActive(show);
		}

		public bool IsCancelOnTouchBackground()
		{
			return cancelOnTouchBackground;
		}

		public void SetCancelOnTouchBackground(bool cancel)
		{
			cancelOnTouchBackground = cancel;
		}

		public void OnTouchCancel(Transform button)
		{
			if (OnCancel != null)
				OnCancel(this);

			// Hide runs whether or not a callback is set.
			Hide();
		}

		public void OnTouchBackground(Popup popup)
		{
			if (!IsOnTop())
				return;

			if (IsCancelOnTouchBackground())
				OnTouchCancel(null);
		}

		public override void OnDestroy()
		{
			OnCancel = null;

			base.OnDestroy();
		}
	}
}
