/*
 * Shows a value with an up or down marker computed against an old value. Either setter re-runs
 * OnCheck, which waits until Awake has found the Amount, Up and Down children.
 */
using UnityEngine;

using SOLDERA.Utility;

namespace SOLDERA.UI
{
	public class UIEvolveValues : MonoBehaviour
	{
		private Transform root;
		private Transform amountTransform;
		private Transform upTransform;
		private Transform downTransform;

		private float oldValue;
		/// <summary>
		/// Starts at 1, so a fresh instance with old value 0 shows Up.
		/// </summary>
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
			
			amountTransform = root.FindChild("Amount");
			upTransform = NGUIUtility.GetInstance().Find(root, "Up");
			downTransform = NGUIUtility.GetInstance().Find(root, "Down");
			
			OnCheck();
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
			if (amountTransform == null || upTransform == null || downTransform == null)
			{
				return;
			}
			
			// Unlike UIEvolveRanks, the difference here is new minus old: old 10 and new 12 give 2
			// and show Up.
			float difference = GetValue() - GetOldValue();
			
			upTransform.gameObject.SetActive(false);
			downTransform.gameObject.SetActive(false);
			
			// Equal values leave both markers hidden, and the label shows only the value, never
			// the difference.
			if (difference > 0)
			{
				upTransform.gameObject.SetActive(true);
			}
			else if (difference < 0)
			{
				downTransform.gameObject.SetActive(true);
			}

			amountTransform.GetComponent<UILabel>().text = GetValue().ToString();
		}
	}
}
