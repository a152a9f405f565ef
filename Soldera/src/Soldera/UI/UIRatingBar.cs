/*
 * Shows a row of check box prefabs, one for each point of the maximum rate, with the first rate of
 * them checked. The setters only raise a flag. The next Update rebuilds the row when the child
 * count differs from the maximum, fits each box to the root's height, and sets the checks.
 */
using UnityEngine;

using SOLDERA.Utility;

namespace SOLDERA.UI {
	public class UIRatingBar : MonoBehaviour {
		private Transform root;
		public int rate;
		public int maximumRate = 5;
		public UIAlignContent.Alignment align = UIAlignContent.Alignment.HorizontallyCenter;
		public string checkBoxPrefab;
		public bool checkBoxScaleHeight;
		public float alignOffset;

		private bool shouldRefresh;

		public void Awake() {
			this.root = this.gameObject.transform;
			if(this.root.GetComponent<UIAlignContent>() == null) {
				UIAlignContent alignContent = this.root.gameObject.AddComponent<UIAlignContent>();
				alignContent.align = this.align;
				alignContent.offset = this.alignOffset;
			}
			this.shouldRefresh = true;
		}

		public void Start() {
		}

		public void Update () {
			if(this.shouldRefresh) {
				this.OnCheck();
				this.shouldRefresh = false;
			}
		}

		private void OnCheck() {
			this.OnCreate();
			for(int i = 0; i < this.GetMaximumRate(); i++) {
				Transform child = this.root.GetChild(i);
				UICheckBox checkBox = child.GetComponent<UICheckBox>();
				
				// With rate 3 and maximum 5, boxes 0 to 2 are checked and boxes 3 and 4 are
				// unchecked.
				checkBox.SetCheck(i < this.GetRate());
			}
		}

		private void OnClear() {
			while(this.root.childCount > 0) {
				Transform child = this.root.GetChild(0);
				// Destroy is deferred to the end of the frame, so detaching first is what makes
				// childCount drop and lets this loop end.
				child.parent = null;
				Object.DestroyObject(child.gameObject);
			}
		}

		private void OnCreate() {
			// A change of rate alone keeps the existing boxes and only updates their checks.
			if(this.root.childCount == this.GetMaximumRate()) {
				return;
			}

			this.OnClear();
			for(int i = 0; i < this.GetMaximumRate(); i++) {
				Transform child = (Object.Instantiate(Resources.Load(this.checkBoxPrefab)) as GameObject).transform;
				NGUIUtility.GetInstance().RelateParentChild(this.root, child);
				child.localPosition = Vector3.zero;
				child.localScale = Vector3.one;
				child.localScale = this.GetScale(child);
				NGUIUtility.GetInstance().AdjustWidgetDepths(child.gameObject, 100);
			}
		}

		private Vector3 GetScale(Transform child) {
			SOLDERA.Primitive.Size rootSize = NGUIUtility.GetInstance().GetWidgetSize(this.root);
			SOLDERA.Primitive.Size childSize = NGUIUtility.GetInstance().GetWidgetSize(child);
			// Fits each box to the root's height: a root 40 high and a box 80 high give 0.5 on x
			// and y, while z stays 1.
			float scale = rootSize.height / childSize.height;
			Vector3 vector = Vector3.one;
			vector.x = scale;
			vector.y = scale;
			return vector;
		}

		public int GetRate() {
			return this.rate;
		}

		public void SetRate(int rate) {
			this.rate = rate;
			this.shouldRefresh = true;
		}

		public int GetMaximumRate() {
			return this.maximumRate;
		}

		public void SetMaximumRate(int rate) {
			this.maximumRate = rate;
			this.shouldRefresh = true;
		}
	}
}
