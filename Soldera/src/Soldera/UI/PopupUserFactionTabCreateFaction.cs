namespace SOLDERA.UI
{
    using Com.NordeVo.Core;
    using Com.NordeVo.Localization;
    using Faction;
    using Map;
    using Soldera.Map.Blazon;
    using System.Collections.Generic;
    using UnityEngine;
    using Utility;

    /// <summary>
    /// Class managing the tab "create faction" containing name description button..
    /// </summary>
    public class PopupUserFactionTabCreateFaction : PopupUserFactionTab
    {
        /// <summary>
        /// Country of the faction (a default country is provided, that's why it's public).
        /// </summary>
        public Country currentCountry;

        /// <summary>
        /// Plugin.
        /// </summary>
        private Plugin plugin;

        /// <summary>
        /// Root transform of this script.
        /// </summary>
        private Transform rootChild;

        /// <summary>
        /// Container of the container.
        /// </summary>
        private UIWidget tabContainerChild;

        /// <summary>
        /// Content of the "main" of this page.
        /// </summary>
        private Transform mainTransform;

        /// <summary>
        /// "Name" of the territory input.
        /// </summary>
        private Transform mainNameTransform;

        /// <summary>
        /// "Description" of the territory input.
        /// </summary>
        private Transform mainDescriptionTransform;

        /// <summary>
        /// Slider's label of the faction.
        /// </summary>
        private Transform mainListSliderLabelTransform;

        /// <summary>
        /// Slider of the faction.
        /// </summary>
        private Transform mainListSliderTransform;

        /// <summary>
        /// ListSlider component of the faction.
        /// </summary>
        private UIListSlider mainListSlider;

        /// <summary>
        /// Origin of the faction.
        /// </summary>
        private Transform mainOriginTransform;

        /// <summary>
        /// Edit button.
        /// </summary>
        private Transform mainEditButtonTransform;

        /// <summary>
        /// Cancel button.
        /// </summary>
        private Transform mainCancelButtonTransform;

        /// <summary>
        /// Confirm button.
        /// </summary>
        private Transform mainConfirmButtonTransform;

        /// <summary>
        /// "Choose" button of the origin's frame.
        /// </summary>
        private Transform mainChooseButtonTransform;

        /// <summary>
        /// Content of the "loader" of this page.
        /// </summary>
        private Transform loaderTransform;

        /// <summary>
        /// Error message.
        /// </summary>
        private Transform loaderMessage;

        /// <summary>
        /// Validate button.
        /// </summary>
        private Transform loaderButton;

        /// <summary>
        /// Background sprite.
        /// </summary>
        private UISprite background;

        /// <summary>
        /// Frame sprite.
        /// </summary>
        private UISprite frame;

        /// <summary>
        /// Icon sprite.
        /// </summary>
        private UISprite icon;

        /// <summary>
        /// Blazon indexes.
        /// </summary>
        private int[] blazonIndexData;

        /// <summary>
        /// Color indexes.
        /// </summary>
        private int[] colorIndexData;

        /// <summary>
        /// Popup holding this tab.
        /// </summary>
        private PopupUserFaction parentPopup;

        /// <summary>
        /// The faction saves in this tab.
        /// </summary>
        public IEditableFaction faction;

        /// <summary>
        /// Label of the description.
        /// </summary>
        private UILabel labelDesc;

        /// <summary>
        /// Label of the name.
        /// </summary>
        private UILabel labelName;

        /// <summary>
        /// Input related to the description's label
        /// </summary>
        private UIInput inputDesc;

        /// <summary>
        /// Input related to the name's label
        /// </summary>
        private UIInput inputName;

        /// <summary>
        /// Input related to the origin's label
        /// </summary>
        private UIInput inputOrigin;

        /// <summary>
        /// Label of the country of the faction.
        /// </summary>
        private UILabel labelCountry;

        /// <summary>
        /// UIListSlider component of the main.
        /// </summary>
        private UIListSlider recruitementTypeSlider;

        /// <summary>
        /// Localization system, resolved on first use.
        /// </summary>
        private ILocalizer __localizer;

        /// <summary>
        /// Map's system, resolved on first use.
        /// </summary>
        private IMapLogicProvider __mapLogicProvider;

        /// <summary>
        /// Factions's system, resolved on first use.
        /// </summary>
        public IFactionsProvider __factionsProvider;

        /// <summary>
        /// Localization system
        /// </summary>
        private ILocalizer _localizer
        {
            get
            {
                if (__localizer != null)
                {
                    return __localizer;
                }
                // Resolved lazily because Awake reads it only after plugin is assigned; reading it
                // before that throws on the null plugin.
                return __localizer = plugin.GetGameActor<ILocalizer>();
            }
        }

        /// <summary>
        /// Reference of the map's system.
        /// </summary>
        private IMapLogicProvider _mapLogicProvider
        {
            get
            {
                if (__mapLogicProvider != null)
                {
                    return __mapLogicProvider;
                }
                return __mapLogicProvider = plugin.GetGameActor<IMapLogicProvider>();
            }
        }

        /// <summary>
        /// Reference of the factions's system.
        /// </summary>
        private IFactionsProvider _factionsProvider
        {
            get
            {
                if (__factionsProvider != null)
                {
                    return __factionsProvider;
                }
                return __factionsProvider = plugin.GetGameActor<IFactionsProvider>();
            }
        }

        /// <summary>
        /// Sets the initial component state of the main
        /// </summary>
        public override void Awake()
        {
            // The base Awake must run first, since it resolves tabButton and labelTab used later
            // by SetTitle.
            base.Awake();

            // plugin must be set before any _localizer or _factionsProvider access below, as the
            // lazy getters read it.
            plugin = Plugin.Instance;

            rootChild = gameObject.transform;
            tabContainerChild = rootChild.FindChild("TabContainer").GetComponent<UIWidget>();

            mainTransform = tabContainerChild.transform.FindChild("Main");

            mainNameTransform = mainTransform.FindChild("Name");
            mainNameTransform.FindChild("Title").GetComponent<UILabel>().text = _localizer.GetLocalizedText("POPUP_USER_FACTION_TAB_CREATE_FACTION_NAME", "Faction's name:");
            labelName = mainNameTransform.FindChild("Label").GetComponent<UILabel>();
            inputName = mainNameTransform.FindChild("Label").GetComponent<UIInput>();
            inputName.onValidate = OnChangeFactionName;
            // The factions provider is cast to IFactionsConfigProvider; if the resolved actor does
            // not implement it, the cast throws here.
            inputName.characterLimit = ((IFactionsConfigProvider)_factionsProvider).FactionNameMaxCharacter;
            // Name and description labels are kept single-line; maxLineCount 0 means NGUI applies
            // no line limit.
            labelName.multiLine = false;
            labelName.maxLineCount = 0;

            mainDescriptionTransform = mainTransform.FindChild("Description");
            mainDescriptionTransform.FindChild("Title").GetComponent<UILabel>().text = _localizer.GetLocalizedText("POPUP_USER_FACTION_TAB_CREATE_FACTION_DESCRIPTION", "Description:");
            labelDesc = mainDescriptionTransform.FindChild("Label").GetComponent<UILabel>();
            inputDesc = mainDescriptionTransform.FindChild("Label").GetComponent<UIInput>();
            inputDesc.characterLimit = ((IFactionsConfigProvider)_factionsProvider).FactionDescMaxCharacter;
            labelDesc.multiLine = false;
            labelDesc.maxLineCount = 0;

            mainListSliderLabelTransform = mainTransform.FindChild("ListSliderLabel");
            mainListSliderLabelTransform.GetComponent<UILabel>().text = _localizer.GetLocalizedText("POPUP_USER_FACTION_TAB_CREATE_FACTION_RECRUITMENT_TYPE", "Recruitment type:");
            mainListSliderTransform = mainTransform.FindChild("ListSlider");
            mainListSlider = mainListSliderTransform.GetComponent<UIListSlider>();
            // mainListSlider and recruitementTypeSlider point to the same component: OnSelect
            // loads items through one and the data methods read and write the selection through
            // the other.
            recruitementTypeSlider = mainListSliderTransform.GetComponent<UIListSlider>();

            mainOriginTransform = mainTransform.FindChild("Origin");
            mainOriginTransform.FindChild("Title").GetComponent<UILabel>().text = _localizer.GetLocalizedText("POPUP_USER_FACTION_TAB_CREATE_FACTION_ORIGIN", "Origin:");
            labelCountry = mainOriginTransform.FindChild("Label").GetComponent<UILabel>();
            inputOrigin = mainOriginTransform.FindChild("Label").GetComponent<UIInput>();

            mainEditButtonTransform = mainTransform.FindChild("EditButton");
            mainEditButtonTransform.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("BUTTON_EDIT", "EDIT");

            mainCancelButtonTransform = mainTransform.FindChild("CancelButton");
            mainCancelButtonTransform.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("BUTTON_CANCEL", "CANCEL");

            mainConfirmButtonTransform = mainTransform.FindChild("ConfirmButton");
            mainConfirmButtonTransform.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("BUTTON_CONFIRM", "CONFIRM");

            mainChooseButtonTransform = mainOriginTransform.FindChild("ChooseButton");
            mainChooseButtonTransform.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("BUTTON_CHOOSE", "CHOOSE");

            loaderTransform = tabContainerChild.transform.FindChild("Loader");

            loaderMessage = loaderTransform.FindChild("Message");

            loaderButton = loaderTransform.FindChild("Button");

            // Blazon sprites are found by name anywhere under the tab, so only one child each
            // named "Frame", "Background" and "Icon" should exist beneath it.
            frame = NGUIUtility.GetInstance().Find(rootChild, "Frame").GetComponent<UISprite>();
            background = NGUIUtility.GetInstance().Find(rootChild, "Background").GetComponent<UISprite>();
            icon = NGUIUtility.GetInstance().Find(rootChild, "Icon").GetComponent<UISprite>();

            background.spriteName = "icon_faction_bg_01";
            frame.spriteName = "icon_faction_frame_01";
            icon.spriteName = "icon_faction_icon_01";

            // Three entries, one per blazon layer in the order background, frame, icon; index 0 is
            // the default shown until the editor returns values.
            blazonIndexData = new int[3];
            blazonIndexData[0] = 0;
            blazonIndexData[1] = 0;
            blazonIndexData[2] = 0;

            colorIndexData = new int[3];
            colorIndexData[0] = 0;
            colorIndexData[1] = 0;
            colorIndexData[2] = 0;

            labelDesc.text = _localizer.GetLocalizedText("LABEL_MESSAGE_DEFAULT_TYPE_HERE", "Type here...");
            inputDesc.defaultText = labelDesc.text;
            labelName.text = _localizer.GetLocalizedText("LABEL_MESSAGE_DEFAULT_TYPE_HERE", "Type here...");
            inputName.defaultText = labelName.text;
            labelCountry.text = _localizer.GetLocalizedText("LABEL_SOMEWHERE", "Somewhere...");
            inputOrigin.defaultText = labelCountry.text;

            // Palettes must be initialised before ColorPalette.Get, otherwise the layer colors
            // below are unavailable.
            Soldera.Map.Blazon.Blazon.InitPalettes();
            List<Color[]> palette = new List<Color[]>();
            palette.Add(Soldera.Map.Blazon.Blazon.ColorPalette.Get("bg"));
            palette.Add(Soldera.Map.Blazon.Blazon.ColorPalette.Get("frame"));
            palette.Add(Soldera.Map.Blazon.Blazon.ColorPalette.Get("icon"));

            // Each layer starts with the first color of its own palette, matching the zero color
            // indexes set above.
            background.color = palette[0][0];
            frame.color = palette[1][0];
            icon.color = palette[2][0];

            palette.Clear();
        }

        /// <summary>
        /// Show the popup user faction tab
        /// </summary>
        public override void Show()
        {
            base.Show();

            // Brought forward after base.Show so the tab draws above the other popup content once
            // selected.
            NGUITools.BringForward(gameObject);
        }

        /// <summary>
        /// Hide the popup user faction tab
        /// </summary>
        public override void Hide()
        {
            // Pushed back before base.Hide deselects and hides the button, mirroring the order in
            // Show.
            NGUITools.PushBack(gameObject);

            base.Hide();
        }

        /// <summary>
        /// Load the main.
        /// </summary>
        public override void OnLoad()
        {
            base.OnLoad();

            string titleText = _localizer.GetLocalizedText("POPUP_USER_FACTION_TAB_CREATE_FACTION_TITLE", "Create a faction");
            SetTitle(titleText);
            loaderMessage.GetComponent<UILabel>().text = _localizer.GetLocalizedText("ERROR_OCCURED", "Error occured.");
            loaderButton.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("BUTTON_RETRY", "RETRY");

            // The error loader starts hidden; only its texts are prepared here.
            loaderTransform.gameObject.SetActive(false);
        }

        /// <summary>
        /// Load when the tab is selected
        /// </summary>
        public override void OnSelect()
        {
            base.OnSelect();

            // Order matters: the slider index plus one is cast to FactionRecruitmentType, so open,
            // invite and close must stay in this order. Example: index 1 gives recruitment type 2.
            List<string> recruitementTypes = new List<string>();
            recruitementTypes.Add(_localizer.GetLocalizedText("POPUP_USER_FACTION_TAB_CREATE_FACTION_RECRUIT_MODE_OPEN", "Open for all"));
            recruitementTypes.Add(_localizer.GetLocalizedText("POPUP_USER_FACTION_TAB_CREATE_FACTION_RECRUIT_MODE_INVITE", "On invite"));
            recruitementTypes.Add(_localizer.GetLocalizedText("POPUP_USER_FACTION_TAB_CREATE_FACTION_RECRUIT_MODE_CLOSE", "Close"));

            // The list is rebuilt on every selection, so localized texts follow the current
            // language each time the tab opens.
            mainListSlider.Load(recruitementTypes);
        }

        /// <summary>
        /// Called when the tab is deselected.
        /// </summary>
        public override void OnDeselect()
        {
            base.OnDeselect();
        }

        /// <summary>
        /// Sets the popup user faction in the tab
        /// </summary>
        /// <param name="popup">Popup user faction</param>
        public void SetPopupUserFaction(PopupUserFaction popup)
        {
            this.parentPopup = popup;
        }

        /// <summary>
        /// Opens the blazon editor for the faction
        /// </summary>
        /// <param name="transform">Data given by NGUI.</param>
        public void OnTouchEditFaction(Transform transform)
        {
            PopupBlazonEditor popupBlazon = PopupManager.GetInstance().CreatePopupBlazonEditor(null);
            popupBlazon.SetDataBlazon(blazonIndexData, colorIndexData, this.faction);

            // The blazon edit is priced only when editing an existing faction, not when creating
            // one.
            popupBlazon.SetPriceEditBlazon(parentPopup.GetMode() == PopupUserFaction.Mode.Edit);

            popupBlazon.DisableButtonConfirm();

            popupBlazon.OnConfirm = OnConfirmEditBlazon;
        }

        /// <summary>
        /// On confirm of the blazon edition
        /// </summary>
        /// <param name="popup">Popup extending Popup.cs</param>
        public void OnConfirmEditBlazon(Popup popup)
        {
            // The displayed blazon comes from faction.BlazonId, not from the index arrays read
            // from the editor, so faction must be non-null here.
            Blazon.BlazonLayerInfo[] blazon = Blazon.FromBlazonId_DEV(faction.BlazonId);

            // The editor's indexes are kept so the next opening of the editor starts from the last
            // confirmed choice.
            blazonIndexData = ((PopupBlazonEditor) popup).GetIndexValues();
            colorIndexData = ((PopupBlazonEditor)popup).GetColorIndexValues();

            background.spriteName = blazon[0].spriteName;
            frame.spriteName = blazon[1].spriteName;
            icon.spriteName = blazon[2].spriteName;

            background.color = blazon[0].color;
            frame.color = blazon[1].color;
            icon.color = blazon[2].color;

            popup.Hide();
        }

        /// <summary>
        /// Cancel the edition of the faction.
        /// </summary>
        /// <param name="transform">Data given by NGUI.</param>
        public void OnTouchCancelButton(Transform transform)
        {
            if (OnCancel != null)
            {
                OnCancel();
            }
        }

        /// <summary>
        /// Sets values of the faction in all labels
        /// </summary>
        /// <param name="faction">Editable faction</param>
        public void SetDataFaction(IEditableFaction faction)
        {
            Blazon.BlazonLayerInfo[] blazon = Blazon.FromBlazonId_DEV(faction.BlazonId);
            background.spriteName = blazon[0].spriteName;
            frame.spriteName = blazon[1].spriteName;
            icon.spriteName = blazon[2].spriteName;

            background.color = blazon[0].color;
            frame.color = blazon[1].color;
            icon.color = blazon[2].color;

            labelDesc.text = faction.FactionDesc;
            labelName.text = faction.FactionName;
            // RecruitmentType values start at 1 while the slider starts at 0, hence the minus one;
            // OnTouchConfirmButton adds it back.
            recruitementTypeSlider.SetSelectIndex((int) faction.RecruitmentType - 1);
            labelCountry.text = faction.FactionCountry.CountryName;
            currentCountry = faction.FactionCountry;

            this.faction = faction;

            // In edit mode the name and origin cannot be changed: their background, inputs and
            // colliders are disabled, so only description, recruitment and blazon stay editable.
            mainNameTransform.GetComponent<UISprite>().enabled = false;
            inputName.enabled = false;
            inputOrigin.enabled = false;

            labelName.gameObject.GetComponent<BoxCollider>().enabled = false;
            inputOrigin.gameObject.GetComponent<BoxCollider>().enabled = false;

            // The input value is set from the label so the existing description is kept instead of
            // being treated as empty.
            inputDesc.value = labelDesc.text;
        }

        /// <summary>
        /// Clears data
        /// </summary>
        public void ResetDataFaction()
        {
            Blazon.BlazonLayerInfo[] blazon = Blazon.FromBlazonId_DEV(0);
            // Sprite names are set directly while colors come from blazon id 0.
            background.spriteName = "icon_faction_bg_01";
            frame.spriteName = "icon_faction_frame_01";
            icon.spriteName = "icon_faction_icon_01";

            background.color = blazon[0].color;
            frame.color = blazon[1].color;
            icon.color = blazon[2].color;

            blazonIndexData[0] = 0;
            blazonIndexData[1] = 0;
            blazonIndexData[2] = 0;

            colorIndexData[0] = 0;
            colorIndexData[1] = 0;
            colorIndexData[2] = 0;

            labelDesc.text = _localizer.GetLocalizedText("LABEL_MESSAGE_DEFAULT_TYPE_HERE", "Type here...");
            inputDesc.defaultText = labelDesc.text;
            labelName.text = _localizer.GetLocalizedText("LABEL_MESSAGE_DEFAULT_TYPE_HERE", "Type here...");
            inputName.defaultText = labelName.text;
            recruitementTypeSlider.SetSelectIndex(0);
            labelCountry.text = _localizer.GetLocalizedText("LABEL_SOMEWHERE", "Somewhere...");
            inputOrigin.defaultText = labelCountry.text;

            SetTitle(_localizer.GetLocalizedText("POPUP_USER_FACTION_TAB_CREATE_FACTION_TITLE", "Create a faction"));

            mainNameTransform.GetComponent<UISprite>().enabled = true;
            // Re-enables what SetDataFaction disabled for the name and origin fields.
            labelName.gameObject.GetComponent<UIInput>().enabled = true;
            labelName.gameObject.GetComponent<BoxCollider>().enabled = true;
            inputOrigin.enabled = true;
            inputOrigin.gameObject.GetComponent<BoxCollider>().enabled = true;
        }

        /// <summary>
        /// Confirm the creation of the faction.
        /// </summary>
        /// <param name="transform">Data given by NGUI.</param>
        public void OnTouchConfirmButton(Transform transform)
        {
            if (faction != null)
            {
                // The placeholder is compared in the current language, so untouched description
                // text is saved as an empty string rather than as "Type here...".
                string desc = _localizer.GetLocalizedText("LABEL_MESSAGE_DEFAULT_TYPE_HERE");
                if (labelDesc.text.CompareTo(desc) == 0)
                {
                    faction.FactionDesc = string.Empty;
                }
                else
                {
                    faction.FactionDesc = labelDesc.text;
                }

                // Reverses the minus one of SetDataFaction. Example: slider index 0 becomes
                // recruitment type 1.
                faction.RecruitmentType = (FactionRecruitmentType)(recruitementTypeSlider.GetSelectedIndex() + 1);

                // The name is written only when creating; in edit mode the name field is locked
                // and kept as is.
                if (parentPopup.GetMode() == PopupUserFaction.Mode.Create)
                {
                    faction.FactionName = labelName.text;
                }

                // A null country leaves the faction's country unchanged.
                if (currentCountry != null)
                {
                    faction.FactionCountry = currentCountry;
                }
            }

            // OnConfirm is raised even when no faction is set, so listeners must handle that case.
            if (OnConfirm != null)
            {
                OnConfirm();
            }
        }

        /// <summary>
        /// Change the origin when touched.
        /// </summary>
        /// <param name="transform">Data given by NGUI.</param>
        public void OnTouchOrigin(Transform transform)
        {
            PopupCountrySelector selector = PopupManager.GetInstance().CreatePopupCountrySelector();

            selector.OnSelect = OnValidateCountry;
        }

        /// <summary>
        /// Validate the country's change.
        /// </summary>
        /// <param name="popup">data given by NGUI.</param>
        public void OnValidateCountry(Popup popup)
        {
            // The country comes from the selector's CurrentCountry; if that is null, reading
            // CountryName throws.
            Country country = ((PopupCountrySelector)popup).CurrentCountry;
            currentCountry = country;
            labelCountry.text = country.CountryName;
        }

        /// <summary>
        /// Method called when the user tries again to get the data. Can be used in the inspector using reflexion.
        /// </summary>
        /// <param name="transform">data given by NGUI.</param>
        public void OnTouchRetryRefresh(Transform transform)
        {
            // Retry reruns selection setup, which reloads the recruitment list.
            OnSelect();
        }

        /// <summary>
        /// Validator for creating a faction, restriction on the # char
        /// </summary>
        /// <param name="text">name of the faction</param>
        /// <param name="charIndex">current char to process</param>
        /// <param name="addedChar">added char</param>
        /// <returns>the added char, or '\0' when it is rejected</returns>
        public char OnChangeFactionName(string text, int charIndex, char addedChar)
        {
            // '#' is rejected in faction names with a toast; returning '\0' tells the NGUI input
            // to drop the character.
            if (addedChar == '#')
            {
                ToastManager.GetInstance().CreateToast(_localizer.GetLocalizedText("TOAST_MESSAGE_FORBIDDEN_CHARACTER_FACTION_NAME", "You can't use the character #"));
                return '\0';
            }

            return addedChar;
        }

        /// <summary>
        /// Destroy this instance
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
