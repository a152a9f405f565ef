/*
 * Chat list item for a user's post about a sector, showing the author, the sector name and the
 * author's grade badge. SetData fills these from the message, with empty or default values when
 * the sector or grade cannot be found. The Display button stores the message's sector id and
 * focuses the map on it. From the HQ scene it first switches to the map and focuses half a second
 * later through Invoke. The chat panel is disposed after any tap that gets past the null checks.
 */
namespace SOLDERA.Map
{
    using Com.NordeVo.Core;
    using Com.NordeVo.Core.Event;
    using Com.NordeVo.Utility;
    using Com.NordeVo.Localization;
    using Soldera.Map.Particles;
    using Shop;
    using Faction;
    using Leaderboard.Grade;
    using Chat;
    using SOLDERA.UI;
    using SOLDERA.HQ;
    using UnityEngine;

    public class ChatPanelItemSectorUserUI : ChatPanelItemUI
    {
        public const int HEIGHT = 161;
        public const int MESSAGE_BOX_HEIGHT = 20;

        private Transform root;
        private Transform nameTransform;
        private UILabel nameLabel;
        private Transform sectorTransform;
        private UILabel sectorLabel;
        private Transform displayButtonTransform;
        private UILabel displayButtonLabel;
        private Transform gradeTransform;
        private UISprite gradeSprite;
        private UILabel gradeIndexLabel;

        /// <summary>
        /// Stays -1 until the first Display tap. It is a field because focusOnSector is called by
        /// name through Invoke and cannot take arguments.
        /// </summary>
        private long sectorId = -1L;

        /// <summary>
        /// Cached on first access; retried while Plugin.Instance is null.
        /// </summary>
        private Plugin __plugin;
        private Plugin _plugin
        {
            get
            {
                if (null != __plugin) return __plugin;
                return __plugin = Plugin.Instance;
            }
        }

        private ILocalizer __localizer;
        private ILocalizer _localizer
        {
            get
            {
                if (__localizer != null) return __localizer;
                return __localizer = _plugin.GetGameActor<ILocalizer>();
            }
        }

        public IGradeProvider __gradeProvider;
        private IGradeProvider _gradeProvider
        {
            get
            {
                if (__gradeProvider != null) return __gradeProvider;
                return __gradeProvider = _plugin.GetGameActor<IGradeProvider>();
            }
        }

        /// <summary>
        /// Used only for the sector name label in SetData; the Display tap works from the raw
        /// SectorId.
        /// </summary>
        private ISectorProvider __sectorProvider;
        private ISectorProvider _sectorProvider
        {
            get
            {
                if (__sectorProvider != null) return __sectorProvider;
                return __sectorProvider = _plugin.GetGameActor<ISectorProvider>();
            }
        }

        public override void Awake()
        {
            base.Awake();

            root = gameObject.transform;
            nameTransform = root.FindChild("Name");
            nameLabel = nameTransform.GetComponent<UILabel>();
            sectorTransform = root.FindChild("Sector");
            sectorLabel = sectorTransform.GetComponent<UILabel>();
            displayButtonTransform = root.FindChild("DisplayButton");
            displayButtonLabel = displayButtonTransform.GetComponentInChildren<UILabel>();
            // A fixed localized text; SetData never changes it.
            displayButtonLabel.text = _localizer.GetLocalizedText("BUTTON_DISPLAY", "DISPLAY");
            gradeTransform = root.FindChild("Grade");
            gradeSprite = gradeTransform.GetComponent<UISprite>();
            // The grade node holds both the badge sprite and the subdivision label among its
            // children.
            gradeIndexLabel = gradeTransform.GetComponentInChildren<UILabel>();
        }

        public override void SetData(object data)
        {
            base.SetData(data);

            IChatMessage chatMessage = (IChatMessage)data;

            // Unlike the combat item, a missing sector is allowed here and handled below.
            ISector sector = _sectorProvider.GetSector(chatMessage.SectorId);

            nameLabel.text = chatMessage.AuthorUserName;
            if (sector != null)
            {
                sectorLabel.text = sector.GetSectorName(_localizer);
            }
            else
            {
                sectorLabel.text = string.Empty;
            }

            IGrade gradeData = null;
            // A negative index means the author has no grade, so the provider is not asked.
            if (chatMessage.AuthorGradeIndex >= 0)
            {
                gradeData = _gradeProvider.GetGradeData(chatMessage.AuthorGradeIndex);
            }

            // Both a grade and a sprite id are required; otherwise the empty badge is shown.
            if (gradeData != null && gradeData.SpriteId != null)
            {
                gradeSprite.spriteName = gradeData.SpriteId;
                // SubdivisionIndex is zero-based, so one is added before it is passed to
                // DuplicateJoin together with "I".
                gradeIndexLabel.text = StringUtility.DuplicateJoin("I", gradeData.SubdivisionIndex + 1);
            }
            else
            {
                // The fallback badge, with the subdivision text cleared.
                gradeSprite.spriteName = "grade_empty";
                gradeIndexLabel.text = string.Empty;
            }
        }

        public void OnTouchDisplay(Transform transform)
        {
            IChatMessage chatMessage = (IChatMessage)GetData();

            // A tap before any data is set does nothing, and the panel stays open.
            if (chatMessage == null) return;

            SceneManager sceneManager = SceneManager.GetInstance();
            if (null == sceneManager) return;

            // Stored before the branch so that the delayed focusOnSector call reads it.
            sectorId = chatMessage.SectorId;

            // The Map scene focuses at once. HQ goes back to the map first, and any other scene
            // gets no navigation.
            if (sceneManager.GetCurrentScene() == SceneType.SceneTypeMap)
            {
                focusOnSector();
            }
            else if (sceneManager.GetCurrentScene() == SceneType.SceneTypeHQ)
            {
                goBackToMap();
                // Invoke calls the method by its name as a string, so a rename of focusOnSector is
                // not caught by the compiler. The 0.5 s delay gives the map switch time to happen.
                Invoke("focusOnSector", 0.5f);
            }

            // The panel closes whichever scene branch ran, even when none did.
            ChatPanelUI.Dispose();
        }

        private void goBackToMap()
        {
            // Reuses the HQ map button handler and passes null for its transform argument.
            HQUI.GetInstance().OnTouchMap(null);
        }

        private void focusOnSector()
        {
            // Reads the stored sectorId, so it matches the last tap when called late through
            // Invoke.
            MapController.Instance.FocusOnSector(sectorId);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
