/*
 * Base behaviour for one tab of the quests panel, made of a tab button and a content container,
 * with selection kept exclusive among sibling tabs. Subclasses fill their content in OnLoad and
 * can extend OnSelect and OnDeselect, which maintain the isSelected flag.
 */
using UnityEngine;
using SOLDERA;
using SOLDERA.Sound;
using Com.NordeVo.Localization;
using SOLDERA.Map;

namespace SOLDERA.UI
{
	public class QuestsTab : MonoBehaviour
	{
		protected Transform root;
		private QuestsPanelUI questsPanel;
		private UIButton tabButton;
		private UIWidget tabContainer;
		private UILabel tabButtonTitle;
		private bool isSelected;

		/// <summary>
		/// Finds the parent panel and fixed-name children once; the rest of the class relies on
		/// them.
		/// </summary>
		public virtual void Awake()
		{
			root = ((GameObject) gameObject).transform;
			questsPanel = root.GetComponentInParent<QuestsPanelUI>();

			tabButton = root.FindChild("TabButton").GetComponent<UIButton>();
			tabContainer = root.FindChild("TabContainer").GetComponent<UIWidget>();
			tabButtonTitle = tabButton.transform.FindChild("Title").GetComponent<UILabel>();
		}

		public void Start()
		{

		}

		public QuestsPanelUI GetQuestsPanel()
		{
			return questsPanel;
		}

		public void SetTitle(string title)
		{
			tabButtonTitle.text = title;
		}

		public bool IsSelected()
		{
			return isSelected;
		}

		/// <summary>
		/// A loaded tab always starts hidden and unselected.
		/// </summary>
		public void Load()
		{
			OnLoad();
			Deselect();
		}

		public virtual void OnLoad()
		{

		}

		/// <summary>
		/// Every other QuestsTab under the same parent is deselected first. The button is then
		/// disabled while it shows as pressed, so the active tab cannot be tapped again.
		/// </summary>
		public void Select()
		{
			foreach (Transform transform in root.parent)
			{
				QuestsTab otherTab = transform.GetComponent<QuestsTab>();

				if (otherTab != null && otherTab != this)
				{
					otherTab.Deselect();
				}
			}

			tabButton.enabled = false;
			tabButton.SetState(UIButtonColor.State.Pressed, true);
			tabContainer.gameObject.SetActive(true);

			SoundFxManager.Instance.PlaySound(SoundIds.TAP_BUTTON_DEFAULT);

			OnSelect();
		}

		/// <summary>
		/// Overrides must call this base method to keep isSelected accurate and to run the tutorial
		/// check on every selection.
		/// </summary>
		public virtual void OnSelect()
		{
			isSelected = true;
			TutorialPanel.Check(null, SOLDERA.Tutorial.CmdTutoEventTutorialStart.TAG_SCENE_MAP);
		}

		/// <summary>
		/// OnDeselect runs before the button is restored and the container is hidden.
		/// </summary>
		public void Deselect()
		{
			OnDeselect();

			tabButton.enabled = true;
			tabButton.SetState(UIButtonColor.State.Normal, true);
			tabContainer.gameObject.SetActive(false);
		}

		public virtual void OnDeselect()
		{
			isSelected = false;
		}

		/// <summary>
		/// Taps do nothing while the owning panel is locked.
		/// </summary>
		public void OnTouchTab(Transform transform)
		{
			if (GetQuestsPanel().IsLocked() == true)
			{
				return;
			}

			Select();
		}

		public virtual void OnDestroy()
		{

		}
	}
}
