/*
 * Yes/no popup about notifications. Awake finds the yes, no and warning labels and the localizer,
 * and Load sets their localized texts and the title. The two touch handlers forward to OnYes and
 * OnNo, and the popup does not hide itself on either answer.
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
	public class PopupActivateNotif : PopupBasic
	{
		public delegate void Callback(Popup popup);

		ILocalizer localizer;
		Transform root;

		UILabel noLabel;
		UILabel yesLabel;
		UILabel message;

		Plugin __plugin;

		private Plugin _plugin
		{
			get
			{
				if (null != __plugin)
				{
					return __plugin;
				}

				return __plugin = Plugin.Instance;
			}
		}

		public IFactionsProvider __factionsProvider;

		private IFactionsProvider _factionsProvider
		{
			get
			{
				if (__factionsProvider != null)
				{
					return __factionsProvider;
				}

				return __factionsProvider = _plugin.GetGameActor<IFactionsProvider>();
			}
		}

		public Callback OnNo;
		public Callback OnYes;

		public PopupActivateNotif()
		{
		}

		public override void Awake()
		{
			base.Awake();

			root = this.gameObject.transform;

			// Labels are looked up by child name under this popup's root: NoLabel, YesLabel and
			// Warning.
			noLabel = NGUIUtility.GetInstance().Find(root, "NoLabel").GetComponent<UILabel>();
			yesLabel = NGUIUtility.GetInstance().Find(root, "YesLabel").GetComponent<UILabel>();
			message = NGUIUtility.GetInstance().Find(root, "Warning").GetComponent<UILabel>();

			localizer = Plugin.Instance.GetGameActor<ILocalizer>();
		}

		public override void Load()
		{
			base.Load();

			SetTitle(localizer.GetLocalizedText("POPUP_ACTIVATE_NOTIFICATION_TITLE", "NOTIFICATIONS"));
			message.text = localizer.GetLocalizedText("POPUP_ACTIVATE_NOTIFICATION_MESSAGE", "Explication");
			noLabel.text = localizer.GetLocalizedText("BUTTON_NO", "NO");
			yesLabel.text = localizer.GetLocalizedText("BUTTON_YES", "YES");
		}

		public void OnTouchNo(Transform transform)
		{
			if (OnNo != null)
			{
				OnNo(this);
			}
		}

		public void OnTouchYes(Transform transform)
		{
			if (OnYes != null)
			{
				OnYes(this);
			}
		}

		public override void OnDestroy()
		{
			OnYes = null;

			base.OnDestroy();
		}
	}
}
