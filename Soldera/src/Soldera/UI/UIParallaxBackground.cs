/*
 * Pans each child that is wider than the screen against the linked scroll view's clip offset, at a
 * fraction of the scroll speed. It then clamps the child so its edges stay beyond the screen.
 */
using UnityEngine;

using SOLDERA.Primitive;
using SOLDERA.Utility;

namespace SOLDERA.UI {
	public class UIParallaxBackground : MonoBehaviour {
		private Transform root;
		public UIScrollView scrollView;
		public UIAlignContent alignContent;

		public void Awake() {
			this.root = this.gameObject.transform;
			this.alignContent = this.scrollView.GetComponent<UIAlignContent>();
		}

		public void Start() {
		}

		public void Update () {
			if(this.alignContent == null) {
				return;
			}

			foreach(Transform child in this.root) {
				Size screenSize = NGUIUtility.GetInstance().GetScreenSize();
				Size size = NGUIUtility.GetInstance().GetWidgetSize(child);
				if(size.width <= screenSize.width) {
					continue;
				}

				Vector2 toPosition = (Vector2)child.localPosition;
				Size contentSize = this.alignContent.GetContentSize();
				if(contentSize.width != 0) {
					// Example: a child 1600 wide, a screen 1000 wide and content 3000 wide give
					// 600*0.75/3000 = 0.15, so a clip offset of 1000 puts the child at x -150,
					// inside the limit of 298.
					float multiplier = ((size.width - screenSize.width) * 0.75f) / contentSize.width;
					Vector2 clipOffset = this.scrollView.panel.clipOffset;
					toPosition.x = -(clipOffset.x * multiplier);
				}

				float limit = (size.width / 2) - (screenSize.width / 2) - 2;
				if(toPosition.x < -limit) {
					toPosition.x = -limit;
				} else if(toPosition.x > limit) {
					toPosition.x = limit;
				}

				child.localPosition = (Vector3)toPosition;
			}
		}
	}
}
