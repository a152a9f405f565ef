/*
 * Registry of comm room popups keyed by popup type. It is built with a daily reward handler and an
 * attack report handler that share the front dispatcher. The scene manager opens popups by type
 * and looks them up by handler type. Disposing the registry disposes every registered handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SOLDERA.Map.Utils;
using Soldera.PopupManagement;
using Launch;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;

using DictionaryPopupParameters = System.Collections.Generic.Dictionary<string, System.Object>;

namespace Soldera.PopupManagement {
	public class SceneManagerPopupManager : IDisposable
	{
		private SceneManager sceneManager;
		private Dictionary<PopupType, IPopup> popups;
		
		// make shift event obj
		private LaunchEvent _evtLaunchFlow = new LaunchEvent(LaunchStep.OPEN_VIEW);
		
		public SceneManagerPopupManager(SceneManager sceneManager, IEventDispatcher frontDispatcher)
		{
			Debug.Log("Build SceneManagerPopupManager");
			this.sceneManager = sceneManager;
			
			if (popups == null)
			{
				// init popup manager
				popups = new Dictionary<PopupType, IPopup>();
			}
			popups.Clear();
			
			// add sub popups
			addPopup (PopupType.DailyReward, new DailyRewardPopupHandler(this, frontDispatcher));
			addPopup (PopupType.AttackReport, new ZombieAttackReportPopupHandler(this, frontDispatcher));
		}
		
		/// <summary>
		/// Scans every registered popup and returns the last one of type T met in enumeration
		/// order, or default(T) if none matches.
		/// </summary>
		public T GetPopup<T>() where T : IPopup
		{
			var output = default(T);
			Loop.forEach(popups, delegate(KeyValuePair<PopupType, IPopup> popup) {
				if (popup.Value is T)
				{
					output = (T)popup.Value;	
				}
			});
			
			return output;
		}

		#region OPEN POPUP
		public void OpenPopup(PopupType popupType)
		{
			Debug.Log("will open comm room popup with type : " + popupType);
			// An unregistered type only logs an error.
			if (!popups.ContainsKey(popupType))
			{
				Debug.LogError("Popup " + popupType + " is not registered");
			}
			else
			{
				// popup exists
				popups[popupType].Open();
			}
		}
		#endregion

		#region ADD POPUP
		/// <summary>
		/// The first registration for a type wins; later ones are dropped.
		/// </summary>
		private void addPopup(PopupType popupType, IPopup popup)
		{
			if (!popups.ContainsKey(popupType))
			{
				popups.Add(popupType, popup);
			}
		}
		#endregion
		
		
		/// <summary>
		/// Either restarts the launch flow through the plugin dispatcher or calls the scene
		/// manager's GoToCurrentScene directly.
		/// </summary>
		public void DEV_goToCurrentSceneSwitcher(bool defaultMethod = true)
		{
			if (defaultMethod)
			{
				Plugin.Instance.FrontDispatcher.DispatchEvent("EVT_CTRL_START_LAUNCH_FLOW", _evtLaunchFlow);
			}
			else
			{
				// directly go to current scene
				sceneManager.GoToCurrentScene();
			}
		}

		public void Dispose()
		{
			if (popups != null)
			{
				foreach (var pair in popups)
				{
					pair.Value.Dispose();
				}
				
				popups.Clear();
				popups = null;
			}
		}
	}
}
