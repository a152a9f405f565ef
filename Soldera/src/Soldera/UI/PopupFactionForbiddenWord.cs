/*
 * Shows a popup telling the player that a word cannot be used, with the word taken from the
 * popup's data, and passes the OK touch to the OnYes callback.
 */
namespace SOLDERA.UI
{
	using System;

	using Com.NordeVo.Core;
	using Com.NordeVo.Localization;
	using Utility;
	using UnityEngine;

    public class PopupFactionForbiddenWord : PopupBasic
    {
        public delegate void Callback(Popup popup);

        public Callback OnNo;
        public Callback OnYes;

        Transform root;

        Transform instruction;
        Transform wordList;
        Transform yesButton;

		ILocalizer localizer;

        public PopupFactionForbiddenWord() : base() {
        }


        #region Life Cycle

        override public void Awake() {
            base.Awake();

            root = base.gameObject.transform;

            instruction = NGUIUtility.GetInstance().Find(root, "Instruction");
            wordList = NGUIUtility.GetInstance().Find(root, "WordList");
            // The OK label is found by the name YesLabel, and Load sets its text.
            yesButton = NGUIUtility.GetInstance().Find(root, "YesLabel");

			localizer = Plugin.Instance.GetGameActor<ILocalizer>();
        }

        override public void Load() {
            base.Load();

			SetTitle(localizer.GetLocalizedText("POPUP_FACTION_FORBIDDEN_WORD_TITLE", "FORBIDDEN WORD"));
			instruction.GetComponent<UILabel>().text = localizer.GetLocalizedText("POPUP_FACTION_FORBIDDEN_WORD_MESSAGE", "You cannot use the following word:");

			// The popup data must be a string; any other type makes this cast throw.
			String factionWord = (String)base.GetData();
			wordList.GetComponent<UILabel>().text = factionWord;

			yesButton.GetComponent<UILabel>().text = localizer.GetLocalizedText("BUTTON_OK", "OK");
		}
        #endregion


        #region Events

		/// <summary>
		/// Does nothing when no OnYes handler is assigned.
		/// </summary>
		public void OnTouchYes(UnityEngine.Transform transform) {
			if (OnYes != null) {
				OnYes (this);
			}
		}
        #endregion

		/// <summary>
		/// Clears both callbacks so the popup keeps no reference to their targets after it is
		/// destroyed.
		/// </summary>
		public override void OnDestroy ()
		{
			OnNo = null;
			OnYes = null;

			base.OnDestroy ();
		}
    }
}
