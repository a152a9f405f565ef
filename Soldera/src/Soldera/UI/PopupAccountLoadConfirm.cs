/*
 * Second confirmation before the current save is replaced: the player must type a localized word
 * before OK takes effect. Awake caches the UI parts, including the input field and its label. Load
 * fills the texts and the profile panel and sets the verification word. OnTouchOk checks the typed
 * text against that word and only then calls OnOk.
 */
using System;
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
	public class PopupAccountLoadConfirm : PopupMessage
	{
		public delegate void Callback(Popup popup);

		private Transform root;
		private Transform suggestion;
		private Transform okButton;
		private UIInput input;
		private UILabel inputLabel;

		public Callback OnOk;
		private string verificationWord;

		ILocalizer localizer;

		public PopupAccountLoadConfirm()
		{
		}

		public override void Awake()
		{
			base.Awake();

			localizer = Plugin.Instance.GetGameActor<ILocalizer>();

			root = gameObject.transform;
			suggestion = NGUIUtility.GetInstance().Find(root, "Suggestion");
			okButton = NGUIUtility.GetInstance().Find(root, "OkButton");
			input = NGUIUtility.GetInstance().Find(root, "Input").GetComponentInChildren<UIInput>();
			inputLabel = NGUIUtility.GetInstance().Find(root, "Input").GetComponentInChildren<UILabel>();
		}

		public override void Load()
		{
			base.Load();

			localizer = Plugin.Instance.GetGameActor<ILocalizer>();

			object data = GetData();

			SetTitle(localizer.GetLocalizedText("POPUP_ACCOUNT_LOAD_CONFIRM_TITLE", "ARE YOU SURE?"));
			// Stored for OnTouchOk and also put into the suggestion text, so the word the player
			// is told to type is the same word that is checked.
			verificationWord = localizer.GetLocalizedText("POPUP_ACCOUNT_LOAD_CONFIRM_TYPE_WORD", "CONFIRM");
			string message = null;
			if (data != null)
			{
				// Five-element layout: name, level, XP, current points and required points. A
				// wrong entry type makes its cast throw.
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
				// points shows a full bar.
				user.GetComponent<UISprite>().fillAmount = userLevelRequiredPoints == 0 ? 1f : (float)userLevelCurrPoints / (float)userLevelRequiredPoints;
				name.GetComponent<UILabel>().text = userName;
				level.GetComponent<UILabel>().text = userLevelXP.ToString();
				// The shown level is userLevel plus one, so 0 reads "Level 1".
				vehicleLevel.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_LEVEL", "Level") + " " + (userLevel + 1).ToString();
				message = localizer.GetLocalizedText("POPUP_ACCOUNT_LOAD_CONFIRM_PLAYER_MESSAGE", new string[] { userName }, "Do you really want to delete your current save and replace it with:");
			}
			else
				message = localizer.GetLocalizedText("POPUP_ACCOUNT_LOAD_CONFIRM_MESSAGE", "Do you really want to delete your current save and replace it?");
			SetMessage(message);
			suggestion.GetComponent<UILabel>().text = localizer.GetLocalizedText("POPUP_ACCOUNT_LOAD_CONFIRM_SUGGESTION", new string[] { verificationWord }, "Please type \"{0}\" and click the OK button to validate the process.");
			okButton.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_OK", "OK");
			// With Submit, pressing Return submits the input instead of adding a new line.
			input.onReturnKey = UIInput.OnReturnKey.Submit;
		}

		public void OnTouchOk(Transform transform)
		{
			if (inputLabel.text.ToLower().IndexOf(verificationWord.ToLower()) < 0)
				return;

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
