/*
 * A contextual menu button: Init binds it to a ContextualMenu.eButtonType; setters place its picto
 * and labels at given coordinates; properties expose texts, visibility, enabled state and
 * transform.
 */
using System;
using UnityEngine;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using Com.NordeVo.Core.Controller;
using SOLDERA;
using SOLDERA.Map;

namespace ContextualMenuButtonNM
{
	/// <summary>
	/// Also an IEventData, so the button itself can be handed as the data of a DispatchEvent.
	/// </summary>
	public interface IContextualMenuButton : IDisposable, IEventData, IEventDispatcher
	{
        void Init(ContextualMenu.eButtonType type);
        void SetPictoButton(string pictoName, int w, int h, int x, int y, UISprite sprite);
        void SetSecondLabelButton(string text, int x, int y);
        void SetNotifLabel(string text, int x, int y);
        void DisplayBulletGain();

        string BackgroundButton { get; set; }
        string LabelButton { get; set; }
        string SecondLabelButton { get; set; }
        string NotifLabel { get; set; }
        bool ActiveSelf { get; set; }
        bool EnableState { get; set; }

        Transform TransformButton { get; set; }

        ContextualMenu.eButtonType Type { get; set; }
	}
}
