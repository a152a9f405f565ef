/*
 * Rescales this object each frame from another object's scale through the Follow interface. The
 * followed object's position within its own range is mapped onto the range from minimumScale to
 * maximumScale.
 */
using UnityEngine;

public class UIProportionalScale : MonoBehaviour {
	public interface Follow {
		float GetScale();
		float GetMinimumScale();
		float GetMaximumScale();
	}

	private Transform root;

	public Follow follow;
	public bool relative = true;
	public float minimumScale = 0.5f;
	public float maximumScale = 1.0f;

	public void Awake() {
		this.root = this.gameObject.transform;
		this.Scale();
	}

	public void Start() {
	}

	public void Update () {
		this.Scale();
	}

	public void Scale() {
		// Without a Follow set, the scale is left as it is.
		if(this.follow == null) {
			return;
		}

		Vector3 scale = Vector3.zero;
		// Relative mode applies the reciprocal, so the object counters the followed scale.
		// Example: a followed range of 1 to 3 at 2 gives 0.5, hence a scale of 0.75 and, in
		// relative mode, 1/0.75 ≈ 1.33.
		if(this.relative) {
			float followCurrentScale = follow.GetScale() - follow.GetMinimumScale();
			float followMaximumScale = (follow.GetMaximumScale() - follow.GetMinimumScale());
			float maximumScale = followCurrentScale / followMaximumScale;
			float currentScale = this.minimumScale + (this.maximumScale - this.minimumScale) * maximumScale;
			scale.x = 1.0f / currentScale;
			scale.y = 1.0f / currentScale;
			scale.z = 1.0f / currentScale;
		} else {
			float followCurrentScale = this.follow.GetScale() - this.follow.GetMinimumScale();
			float followMaximumScale = (this.follow.GetMaximumScale() - this.follow.GetMinimumScale());
			float maximumScale = followCurrentScale / followMaximumScale;
			float currentScale = this.minimumScale + (this.maximumScale - this.minimumScale) * maximumScale;
			scale.x = currentScale;
			scale.y = currentScale;
			scale.z = currentScale;
		}
		this.root.localScale = scale;
	}
}
