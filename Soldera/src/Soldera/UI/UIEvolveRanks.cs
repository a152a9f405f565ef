/*
 * Shows a numeric value with an up, down or optional equal marker by comparing it to an old value,
 * and fills its parent widget when enabled. Setting either value recomputes the display through
 * OnCheck. OnCheck does nothing until Awake has found the Value, Up and Down children.
 */
using UnityEngine;

namespace SOLDERA.UI
{
	public class UIEvolveRanks : MonoBehaviour
	{
		private Transform root;
		private UIWidget rootWidget;
		private Transform valueTransform;
		private Transform upTransform;
		private Transform downTransform;
		private Transform equalTransform;

		private float oldValue;
		private float value = 1;

		//----------------------------------------------
		// Unity API
		//----------------------------------------------

		/// <summary>
		/// MonoBehavior Awake()
		/// </summary>
		public void Awake()
		{
			root = this.gameObject.transform;
			rootWidget = root.GetComponent<UIWidget>();

			valueTransform = root.FindChild("Value");
			upTransform = root.FindChild("Up");
			downTransform = root.FindChild("Down");
			equalTransform = root.FindChild("Equal");

			OnCheck();
		}

		public void OnEnable()
		{
			// Before Awake runs, or without a parent, there is nothing to size against; otherwise
			// the parent must carry a UIWidget.
			if (root == null || root.parent == null)
			{
				return;
			}

			Transform parent = root.parent;
			UIWidget parentWidget = parent.GetComponent<UIWidget>();
			rootWidget.width = parentWidget.width;
			rootWidget.height = parentWidget.height;
			root.localScale = Vector3.one;
			root.localPosition = Vector3.zero;
		}

		/// <summary>
		/// MonoBehavior Start()
		/// </summary>
		public void Start()
		{
		}

		/// <summary>
		/// MonoBehavior Update()
		/// </summary>
		public void Update()
		{
		}


		//----------------------------------------------
		// Getters
		//----------------------------------------------

		public float GetValue()
		{
			return value;
		}

		public void SetValue(float value)
		{
			this.value = value;
			OnCheck();
		}

		public float GetOldValue()
		{
			return oldValue;
		}

		public void SetOldValue(float value)
		{
			this.oldValue = value;
			OnCheck();
		}

		private void OnCheck()
		{
			if (valueTransform == null || upTransform == null || downTransform == null)
			{
			 	return;
			}

			// The difference is old minus new. Old 5 and new 3 give 2, which shows Up; when an
			// Equal child exists, the label shows "3" followed by "(+2)" in NGUI color markup.
			float difference = GetOldValue() - GetValue();

			upTransform.gameObject.SetActive(false);
			downTransform.gameObject.SetActive(false);
			if (equalTransform != null)
			{
				equalTransform.gameObject.SetActive(false);
			}

			if (difference > 0)
			{
				upTransform.gameObject.SetActive(true);
			}
			else if (difference < 0)
			{
				downTransform.gameObject.SetActive(true);
			}
			else if (equalTransform != null)
			{
				equalTransform.gameObject.SetActive(true);
			}

			// Only prefabs with an Equal child get the colored difference appended; equal values
			// add nothing.
			string text = GetValue().ToString();
			if (equalTransform != null)
			{
				if (difference > 0)
				{
					text = text + " [5ff500](+" + difference + ")[-]";
				}
				else if (difference < 0)
				{
					text = text + " [fe1200](" + difference + ")[-]";
				}
			}

			valueTransform.GetComponent<UILabel>().text = text;
		}
	}

}
