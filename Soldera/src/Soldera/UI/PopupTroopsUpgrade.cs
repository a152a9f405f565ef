/*
 * Lists each troop from the troop logic provider as a PopupTroopsUpgradeItem. Blacksmiths and
 * engineers go onto secondLine and all other troops into content, and touches on items are passed
 * on through OnSelect. The plugin, localizer and logic provider are fetched on first use and then
 * cached. Awake sets the title and builds the list, and Refresh rebuilds it after clearing both
 * containers.
 */
using SOLDERA.Utility;
using UnityEngine;
using System.Collections.Generic;
using Com.NordeVo.Localization;

namespace SOLDERA.UI
{
	public class PopupTroopsUpgrade : PopupBasic
	{
		public Transform secondLine;

		public delegate void SelectCallback (Transform transform);
		
		public SelectCallback OnSelect;

		// Plugin
		Com.NordeVo.Core.Plugin __plugin;
		/// <summary>
		/// The first read stores Plugin.Instance in __plugin, and later reads return that stored
		/// reference; the two getters below follow the same pattern.
		/// </summary>
		private Com.NordeVo.Core.Plugin _plugin 
		{
			get
			{
				if ( null != __plugin ) return __plugin;
				return __plugin = Com.NordeVo.Core.Plugin.Instance;
			}
		}

		// Localizer
		private ILocalizer __localizer;
		private ILocalizer _localizer
		{
			get
			{
				if ( __localizer != null ) return __localizer;
				return __localizer = _plugin.GetGameActor<ILocalizer> ();
			}
		}

		// Logic
		private Troops.ITroopLogicProvider __troopLogicProvider;
		private Troops.ITroopLogicProvider _troopLogicProvider
		{
			get
			{
				if ( __troopLogicProvider != null ) return __troopLogicProvider;
				return __troopLogicProvider = _plugin.GetGameActor<Troops.ITroopLogicProvider> ();
			}
		}
		
		// Implementation
		
		public override void Awake()
		{
			base.Awake();

			SetTitle (_localizer.GetLocalizedText ("POPUP_TROOPS_UPGRADE_TITLE", "CHOOSE WHAT TO UPGRADE"));

			OnLoadTroops ();
		}

		private void OnUnloadTroops ()
		{
			// Children of both content and secondLine are destroyed here, so calling Refresh again
			// does not add a second set.
			foreach ( Transform item in this.secondLine )
			{
				if ( item != null && item.gameObject != null )
				{
					Destroy(item.gameObject);
				}
			}

			// Unity's Destroy takes effect at the end of the frame, so during a Refresh the old
			// items are still children when the new ones are attached in the same frame.
			foreach ( Transform item in this.content )
			{
				if ( item != null && item.gameObject != null )
				{
					Destroy(item.gameObject);
				}
			}
		}

		private void OnLoadTroops ()
		{
			OnUnloadTroops ();

			Troops.ITroopLogicProvider troopLogicProvider = this._troopLogicProvider;
			
			IEnumerator<Troops.ITroop> IEnumeratorAllTroop = troopLogicProvider.AllTroops;

			while ( IEnumeratorAllTroop.MoveNext() )
			{
				Troops.ITroop ITroop = IEnumeratorAllTroop.Current;
				
				// One prefab instance is created per troop, loaded from Resources by this path.
				GameObject itemStone = Instantiate( Resources.Load("Prefabs/UI/PopupTroopsUpgradeItem") ) as GameObject;

				if ( ITroop.Type == Troops.TroopType.BLACKSMITH
				    || ITroop.Type == Troops.TroopType.ENGINEER )
				{
					itemStone.transform.parent = this.secondLine;
				}
				else
				{
					itemStone.transform.parent = this.content;
				}

				// After reparenting, scale is reset to one and position to zero, so each item
				// starts at its container's origin.
				itemStone.transform.localScale = Vector3.one;
				itemStone.transform.localPosition = Vector3.zero;
				
				PopupTroopsUpgradeItem itemPopupTroopsUpgradeItem = itemStone.GetComponent<PopupTroopsUpgradeItem>();
				itemPopupTroopsUpgradeItem.SetData(ITroop);
			}
		}

		public void Refresh ()
		{
			OnLoadTroops ();
		}
		
		/// <summary>
		/// Unlike the other popups, this callback receives the touched item's transform rather than
		/// the popup.
		/// </summary>
		public void OnTouchItem(Transform transform )
		{
			if ( OnSelect != null )
				OnSelect (transform);
		}

		public override void OnDestroy()
		{
			OnSelect = null;
			
			base.OnDestroy();
		}
	}
}
