/*
 * Asks the player for a username in a popup with two modes: input, where the field takes touches
 * and the OK button shows with a length hint, and verification, where the field is disabled and a
 * loader and wait message show. Load localizes the texts, sets up the UIInput with a character
 * limit and a validator, fills the label with a placeholder, and enters input mode. The OK button
 * raises OnOk with the popup, and GetName and SetMode are public for whoever handles it.
 */
using SOLDERA.Sound;
using UnityEngine;
using Com.NordeVo.Core;
using Com.NordeVo.Localization;

namespace SOLDERA.UI
{
    public class PopupUsername : PopupMessage
    {
        public enum Mode
        {
            ModeInput,
            ModeVerification
        };



        public UIButton okButton;
        public Transform usernameTransform;
        public UIInput usernameInput;
        public UILabel usernameLabel;
        public BoxCollider usernameBoxCollider;
        public Transform loaderTransform;

        private ILocalizer localizer;

        /// <summary>
        /// These three texts are filled in Load and reused by SetMode and OnChangeUsername. Before
        /// Load runs they are null.
        /// </summary>
        private string TextSuggestion;
        private string TextPlaceHolderNickname;
        private string TextWait;

        private Mode mode;

        public Callback OnOk;

        public override void Awake()
        {
            base.Awake();
            localizer = Plugin.Instance.GetGameActor<ILocalizer>();
        }

        /// <summary>
        /// Needs usernameTransform, okButton and loaderTransform assigned beforehand. It overwrites
        /// the public label, collider and input fields with the components found under
        /// usernameTransform.
        /// </summary>
        public override void Load()
        {
            base.Load();

            SetTitle(localizer.GetLocalizedText("POPUP_USERNAME_TITLE", "IDENTIFICATION"));
            okButton.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_OK", "OK");

            TextWait = localizer.GetLocalizedText("POPUP_USERNAME_MESSAGE_WAIT", "Please wait...");
            TextSuggestion = localizer.GetLocalizedText("POPUP_USERNAME_SUGGESTION",
                new[]
                {
                    ZZConstants.USERNAME_CHARACTERS_MINIMUM.ToString(),
                    ZZConstants.USERNAME_CHARACTERS_MAXIMUM.ToString(),
                }, "Your username should be at least {0} up to {1} characters");
            TextPlaceHolderNickname = localizer.GetLocalizedText("POPUP_USERNAME_PLACE_HOLDER_NICKNAME", "enter your username...");

            SetMessage(TextSuggestion);


            usernameLabel = usernameTransform.GetComponentInChildren<UILabel>();
            usernameBoxCollider = usernameTransform.GetComponentInChildren<BoxCollider>();

            usernameInput = usernameLabel.GetComponent<UIInput>();
            usernameInput.characterLimit = ZZConstants.USERNAME_CHARACTERS_MAXIMUM;
            usernameInput.onValidate = OnValidateCharacter;
            usernameInput.onReturnKey = UIInput.OnReturnKey.Submit;

            // The placeholder is written as real label text, so GetName and OnChangeUsername
            // recognise it by string comparison. The following call therefore leaves the default
            // button sprite.
            usernameLabel.text = TextPlaceHolderNickname;
            OnChangeUsername(null);

            SetMode(Mode.ModeInput);
        }

        public Mode GetMode()
        {
            return mode;
        }

        /// <summary>
        /// Both the OK button and the loader are hidden first, so each mode switches on only its
        /// own parts. Going back to input restores the suggestion message.
        /// </summary>
        public void SetMode(Mode mode)
        {
            this.mode = mode;
            okButton.gameObject.SetActive(false);
            loaderTransform.gameObject.SetActive(false);

            switch (mode)
            {
                case Mode.ModeInput:

                    usernameBoxCollider.enabled = true;

                    okButton.gameObject.SetActive(true);
                    SetMessage(TextSuggestion);
                    break;

                case Mode.ModeVerification:

                    usernameBoxCollider.enabled = false;

                    loaderTransform.gameObject.SetActive(true);
                    SetMessage(TextWait);

                    break;
            }
        }

        #region Check

        public void OnTouchOkButton(Transform button)
        {
            if (OnOk != null)
            {
                OnOk(this);
            }
        }
        #endregion

        #region Ui Update

        /// <summary>
        /// The button turns green only when the text is not the placeholder and its length lies
        /// between the minimum and maximum, both inclusive. For example, with a minimum of 3, "ab"
        /// keeps the default sprite.
        /// </summary>
        public void OnChangeUsername(Transform label)
        {
            string text = usernameLabel.text;
            var textLength = usernameLabel.text.Length;

            bool tmpUsernameIsPlaceHolderNickname = string.Compare(text, TextPlaceHolderNickname) == 0;

            if (
                !tmpUsernameIsPlaceHolderNickname &&
                textLength >= ZZConstants.USERNAME_CHARACTERS_MINIMUM &&
                textLength <= ZZConstants.USERNAME_CHARACTERS_MAXIMUM
            )
                okButton.normalSprite = "button_green";
            else
                okButton.normalSprite = "button_default";
        }
        #endregion
        #region Username

        /// <summary>
        /// Returns null while the label is missing or still shows the placeholder. Otherwise it
        /// returns the trimmed text, whose length can be shorter than the length OnChangeUsername
        /// checked.
        /// </summary>
        public string GetName()
        {
            if (usernameLabel == null || usernameLabel.text == TextPlaceHolderNickname)
                return null;

            return usernameLabel.text.Trim();
        }

        /// <summary>
        /// Returning '\0' rejects the character. A whitespace character is rejected when the text
        /// is empty or ends in whitespace, which blocks leading and doubled spaces. The check looks
        /// at the end of the text, not at the character before charIndex.
        /// </summary>
        public char OnValidateCharacter(string text, int charIndex, char addedChar)
        {
            var lastCharacter = string.Empty;

            if (text.Length > 0)
                lastCharacter = text.Substring(text.Length - 1, 1);

            if (addedChar.ToString() == System.Environment.NewLine)
                return '\0';
            if ((char.IsWhiteSpace(addedChar)) && lastCharacter.Trim().Length == 0)
                return '\0';
            return addedChar;
        }
        #endregion

        #region Sound Fx

        /// <summary>
        /// The sound plays before the base hide runs.
        /// </summary>
        public override void Hide()
        {
            SoundFxManager.Instance.PlaySound(SoundIds.HARVEST_IP_ON);
            base.Hide();
        }
        #endregion

        /// <summary>
        /// Clears OnOk so that no handler is held after the popup is destroyed.
        /// </summary>
        public override void OnDestroy()
        {
            this.OnOk = null;
            base.OnDestroy();
        }

        /// <summary>
        /// Receives the popup that raised the event.
        /// </summary>
        public delegate void Callback(Popup popup);
    }
}
