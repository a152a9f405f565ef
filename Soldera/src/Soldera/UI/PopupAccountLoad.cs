/*
 * Asks the player to confirm loading a game, optionally showing the profile being loaded. Awake
 * caches the localizer and the suggestion, OK and cancel transforms. Load then fills the title,
 * message, warning and button labels, and when data is present it also fills a profile panel.
 * Touching OK only forwards to the OnOk callback.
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
	public class PopupAccountLoad : PopupMessage
	{
		public delegate void Callback(Popup popup);

		private Transform root;
		private Transform suggestion;
		private Transform okButton;
		private Transform cancelButton;

		public Callback OnOk;

		ILocalizer localizer;

		public PopupAccountLoad()
		{
		}

		public override void Awake()
		{
			base.Awake();

			localizer = Plugin.Instance.GetGameActor<ILocalizer>();

			root = gameObject.transform;
			suggestion = NGUIUtility.GetInstance().Find(root, "Suggestion");
			okButton = NGUIUtility.GetInstance().Find(root, "OkButton");
			cancelButton = NGUIUtility.GetInstance().Find(root, "CancelButton");
		}

		public override void Load()
		{
			base.Load();

			object data = GetData();

			SetTitle(localizer.GetLocalizedText("POPUP_ACCOUNT_LOAD_TITLE", "ACCOUNT ALERT"));
			string message = null;
			if (data != null)
			{
				// Data is read as a five-element object array: name, level, XP, current points and
				// points required. Each cast throws if an entry has another type.
				object[] array = (object[])data;
				string userName = (string)array[0];
				int userLevel = (int)array[1];
				int userLevelXP = (int)array[2];
				int userLevelCurrPoints = (int)array[3];
				int userLevelRequiredPoints = (int)array[4];

				Transform properties = NGUIUtility.GetInstance().Find(root, "Properties");
				Transform user = properties.FindChild("User");
				Transform name = user.FindChild("Name");
				Transform level = user.FindChild("Level");
				Transform vehicle = properties.FindChild("Vehicle");
				Transform vehicleLevel = vehicle.FindChild("Level");
				// The fill is current over required points, so 30 of 120 gives 0.25. Zero required
				// points shows a full bar instead of dividing by zero.
				user.GetComponent<UISprite>().fillAmount = userLevelRequiredPoints == 0 ? 1f : (float)userLevelCurrPoints / (float)userLevelRequiredPoints;
				name.GetComponent<UILabel>().text = userName;
				// The User panel's Level label shows the XP value. The vehicle label shows
				// userLevel plus one, so a level of 0 reads "Level 1".
				level.GetComponent<UILabel>().text = userLevelXP.ToString();
				vehicleLevel.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_LEVEL", "Level") + " " + (userLevel + 1).ToString();
				// The player's name fills the {0} placeholder of the localized message.
				message = localizer.GetLocalizedText("POPUP_ACCOUNT_LOAD_PLAYER_MESSAGE", new string[] { userName }, "Do you want to load {0}'s game?");
			}
			else
				message = localizer.GetLocalizedText("POPUP_ACCOUNT_LOAD_MESSAGE", "Do you want to reload the game?");
			SetMessage(message);
			suggestion.GetComponent<UILabel>().text = localizer.GetLocalizedText("POPUP_ACCOUNT_LOAD_WARNING", "Beware: all progression on the ongoing game save will be lost.");
			okButton.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_OK", "OK");
			cancelButton.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_CANCEL", "CANCEL");
		}

		public void OnTouchOk(Transform transform)
		{
			if (OnOk != null)
				OnOk(this);
		}

		public override void OnDestroy()
		{
			OnOk = null;

			base.OnDestroy();
		}
	}
}
