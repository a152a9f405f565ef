/*
 * One tab in a group of sibling tabs, made of a button and a content container that is shown only
 * while the tab is selected. Select deselects every other SectorTab under the same parent, holds
 * this tab's button pressed, shows its container, plays a tap sound and then calls OnSelect.
 * Subclasses hook OnLoad, OnSelect and OnDeselect. The base versions of OnSelect and OnDeselect
 * are the only places that set isSelected.
 */
using UnityEngine;

using SOLDERA.Sound;
using SOLDERA.Map;

namespace SOLDERA.UI
{
	public class SectorTab : MonoBehaviour
	{
		private Transform root;

		private UIButton tabButton;
		private UIWidget tabContainer;

		private object data;

		private SectorsPanelUI sectorPanelUI;

		private bool isSelected = false;

		public virtual void Awake ()
		{
			this.root = gameObject.transform;
			// Finds the SectorsPanelUI on this object or on the nearest ancestor that has one.
			this.sectorPanelUI = root.GetComponentInParent<SectorsPanelUI>();

			this.tabButton = root.FindChild("TabButton").GetComponent<UIButton>();
			this.tabContainer = root.FindChild("TabContainer").GetComponent<UIWidget>();
		}

		public void Start() 
		{

		}

		public object GetData ()
		{
			return data;
		}
		
		public void SetData (object data)
		{
			this.data = data;
		}

		public SectorsPanelUI GetSectorPanelUI ()
		{
			return sectorPanelUI;
		}

		public void SetTitle (string title) 
		{
			tabButton.GetComponentInChildren<UILabel> ().text = title;
		}

		public bool IsSelected ()
		{
			return isSelected;
		}

		public void Load ()
		{
			OnLoad ();

			// After OnLoad, Load always leaves this tab deselected, so something else has to
			// select a tab.
			Deselect();
		}

		public virtual void OnLoad () 
		{
			
		}

		public void Select ()
		{
			foreach (Transform child in root.parent)
			{
				SectorTab tab = child.GetComponent<SectorTab>();

				if (tab != null && tab != this) 
				{
					tab.Deselect ();
				}
			}

			// The button is disabled and forced into the pressed state, which marks this tab as
			// the active one.
			tabButton.enabled = false;
			tabButton.SetState (UIButtonColor.State.Pressed, true);

			tabContainer.gameObject.SetActive (true);

			SoundFxManager.Instance.PlaySound (SoundIds.TAP_BUTTON_DEFAULT);

			OnSelect ();
		}

		public virtual void OnSelect ()
		{
			isSelected = true;
			// TutorialPanel.Check runs after isSelected is set.
			TutorialPanel.Check ();
		}

		public void Deselect ()
		{
			OnDeselect ();

			tabButton.enabled = true;
			tabButton.SetState (UIButtonColor.State.Normal, true);

			tabContainer.gameObject.SetActive (false);
		}

		public virtual void OnDeselect ()
		{
			isSelected = false;
		}

		public void OnTouchTab (Transform transform) 
		{
			Select ();
		}

		public virtual void OnDestroy ()
		{
			
		}
	}
}
