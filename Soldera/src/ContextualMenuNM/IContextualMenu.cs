/*
 * Contextual menu whose buttons are added, removed and looked up by ContextualMenu.eButtonType;
 * SetButtons takes a list of those types, and Show and Hide toggle display.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using SOLDERA.Tutorial;
using Com.NordeVo.Core.Event;
using ContextualMenuButtonNM;

namespace ContextualMenuNM
{
	public interface IContextualMenu : IDisposable, IEventDispatcher
	{
		void Show();
		void Hide(bool reset);
		bool AddButton( ContextualMenu.eButtonType type, IContextualMenuButton newButton);
		bool RemoveButton(ContextualMenu.eButtonType  id);
		void SetButtons(List<ContextualMenu.eButtonType> ids);
		IContextualMenuButton GetButton(ContextualMenu.eButtonType type);
	}
}
