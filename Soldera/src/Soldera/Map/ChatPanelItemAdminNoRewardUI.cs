/*
 * Shows an admin chat message that has no reward, setting its Title label to a localized heading
 * each time data is assigned. Awake caches the label from the Title child, so SetData relies on
 * Awake having run first. The plugin and localizer are fetched on first use and cached.
 */
using UnityEngine;
using SOLDERA.Utility;
using SOLDERA.Sound;
using SOLDERA.Map;
using SOLDERA.UI;
using Com.NordeVo.Core;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;

namespace SOLDERA.Map
{
    public class ChatPanelItemAdminNoRewardUI : ChatPanelItemUI
    {
		/// <summary>
		/// new hides the base HEIGHT, so code reading HEIGHT through the ChatPanelItemUI type still
		/// gets the base value, not 111.
		/// </summary>
		public new const int HEIGHT = 111;
        public const int MESSAGE_BOX_HEIGHT = 20;
        
		private Transform root;

		private Transform titleTransform;
		private UILabel titleLabel;

		private Plugin __plugin;
		private Plugin _plugin{
			get { return null != this.__plugin ? this.__plugin : this.__plugin = Plugin.Instance; }
		}

		private ILocalizer __localizer;
		private ILocalizer _localizer{
			get { return 
					this.__localizer != null ?
					this.__localizer :
					this.__localizer = _plugin.GetGameActor<ILocalizer>(); }
		}

		#region Unity Func
		public override void Awake()
        {
			base.Awake();
            root = gameObject.transform;

			titleTransform = this.root.FindChild ("Title");
			titleLabel = this.titleTransform.GetComponent<UILabel> ();

        }

		#endregion

		#region Override Func
		public override void SetData (object data)
		{
			base.SetData (data);
			this.titleLabel.text = this._localizer.GetLocalizedText ("CHAT_PANEL_ITEM_ADMIN_TITLE", "Info");
		}

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
		#endregion
    }
}
