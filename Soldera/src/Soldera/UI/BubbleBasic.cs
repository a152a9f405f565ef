/*
 * Adds a title, an icon and a cancel button to Bubble; touching cancel raises a callback and then
 * hides the bubble. Awake keeps the title's original left anchor, so SetShowIcon can move the
 * title's left edge to the icon's anchor when the icon is hidden and restore it later.
 */
using UnityEngine;

using Com.NordeVo.Core;
using Com.NordeVo.Localization;
using SOLDERA.Tutorial;
using SOLDERA.Utility;

namespace SOLDERA.UI
{
	public class BubbleBasic : Bubble
	{
		public BubbleBasic.CancelCallback OnCancel;

		public UILabel title;
		public UISprite icon;

		public UIButton cancel;

		private UIRect.AnchorPoint leftAnchorTitle;

		public override void Awake ()
		{
			base.Awake ();

			if (title != null) 
			{
				leftAnchorTitle = title.leftAnchor;
			}
		}

		public void SetTitle(string title)
		{
			this.title.text = title;
		}

		public void SetShowTitle(bool show)
		{
			title.gameObject.SetActive(show);
		}

		public void SetShowIcon(bool show)
		{
			icon.gameObject.SetActive(show);

			if (show) 
			{
				title.leftAnchor = leftAnchorTitle;
			}
			else
			{
				title.leftAnchor = icon.leftAnchor;
			}
		}

		public void SetShowCancelButton(bool show)
		{
			cancel.gameObject.SetActive(show);
		}

		public void OnTouchCancel(Transform button)
		{
			if (OnCancel != null)
			{
				OnCancel(this);
			}

			Hide();
		}
		
		public override void OnDestroy()
		{
			// The callback is dropped before the base notifications, so the destroyed bubble holds
			// no caller reference.
			OnCancel = null;

			base.OnDestroy();
		}

		public delegate void CancelCallback(Bubble bubble);
	}
}
