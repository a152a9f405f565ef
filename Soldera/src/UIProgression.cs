/*
 * Displays a value and its maximum through optional child labels named Value and MaxValue and an
 * optional progress bar. The setters either apply a value at once or hand the target to an
 * interpolator, with a duration taken from GetTime. Update then writes the interpolated numbers to
 * the labels and the bar each frame. When the value reaches a positive maximum and both
 * interpolations agree, the max label turns red and the bar foreground switches sprite; otherwise
 * both switch back.
 */
using UnityEngine;

using SOLDERA.Utility;
using SOLDERA.Map.Sprite;

public class UIProgression : MonoBehaviour {
	private Transform root;
	private UILabel valueLabel;
	private UILabel maxValueLabel;
	private UIProgressBar valueProgressBar;
	private UISprite foregroundProgressBar;
	private UIWidgetDepth valueProgressBarWidgetDepth;

	private float ANIMATION_TIME_MIN = 0.25f;
	private float ANIMATION_TIME_MAX = 2.0f;
	private float ANIMATION_TIME_UNIT = 0.0025f;

	/// <summary>
	/// Starting at the extremes of float keeps an ordinary first SetValue or SetMaxValue from being
	/// skipped by the equality check.
	/// </summary>
	private float value = float.MinValue;
	private float lastValue = float.MinValue;
	private float maxValue = float.MaxValue;
	private float lastMaxValue = float.MaxValue;
	private FloatInterpolator valueInterpolator = new FloatInterpolator(0f);
	private FloatInterpolator maxValueInterpolator = new FloatInterpolator(0f);

	private Color RedColor = ColorUtility.GetInstance().Red();
	private string PROGRESS_BAR_FOREGROUND_MAX = "progress_bar_foreground_red";
	private string PROGRESS_BAR_FOREGROUND_PROGRESSING = "progress_bar_foreground_orange";

	/// <summary>
	/// Holds the last number written into the max label, so Update rebuilds that text only when the
	/// interpolated maximum changes.
	/// </summary>
	private float lastInjectedMaxValue = float.MinValue;
	private string MAX;
	private bool isMaxStyle = false;

	public void Awake() {
		this.root = this.gameObject.transform;
		if(this.root.FindChild("Value") != null) {
			this.valueLabel = this.root.FindChild("Value").GetComponent<UILabel>();
		}
		if(this.root.FindChild("MaxValue") != null) {
			this.maxValueLabel = this.root.FindChild("MaxValue").GetComponent<UILabel>();
		}
		this.valueProgressBar = this.root.GetComponentInChildren<UIProgressBar>();
		this.valueProgressBarWidgetDepth = this.root.GetComponentInChildren<UIWidgetDepth>();
		if(this.valueProgressBar != null) {
			this.foregroundProgressBar = this.valueProgressBar.transform.FindChild("Foreground").GetComponent<UISprite>();
		}
		this.MAX = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>().GetLocalizedText("MAX", "Max. {0}");
	}

	public void Start() {
	}

	public float GetValue() {
		return this.value;
	}

	public void SetValue(float value) {
		this.SetValue(value, false);
	}

	public void SetValue(float value, bool animate) {
		// An equal value returns early, leaving the interpolator and the labels untouched.
		if(value == this.value) {
			return;
		}

		this.lastValue = this.value;
		this.value = value;

		if(!animate) {
			if(this.valueLabel != null) {
				this.valueLabel.text = value.ToString();
				this.valueInterpolator.setTarget(value);
			}
			if(this.valueProgressBar != null) {
				// The bar fill is the ratio of value to maximum; for example, 30 of 120 gives
				// 0.25.
				this.valueProgressBar.value = value / this.maxValue;
			}
		} else {
			// When animating, the labels and the bar are left for Update to refresh.
			float time = this.GetTime(value, this.lastValue);
			this.valueInterpolator.setTarget(value, time, AnimatedInterpolationMode.Linear);
		}

		if(this.valueProgressBarWidgetDepth != null) {
			this.valueProgressBarWidgetDepth.Adjust();
		}
	}

	public float GetMaxValue() {
		return this.maxValue;
	}

	public void SetMaxValue(float value) {
		this.SetMaxValue(value, false);
	}

	public void SetMaxValue(float maxValue, bool animate) {
		if(maxValue == this.maxValue) {
			return;
		}

		this.lastMaxValue = this.maxValue;
		this.maxValue = maxValue;

		if(!animate) {
			if(this.maxValueLabel != null) {
				this.maxValueLabel.text = Com.NordeVo.Utility.StringUtility.InjectVars(this.MAX, maxValue.ToString());
				this.maxValueInterpolator.setTarget(maxValue);
			}
			if(this.valueProgressBar != null) {
				this.valueProgressBar.value = this.value / maxValue;
			}
		} else {
			float time = this.GetTime(maxValue, this.lastMaxValue);
			this.maxValueInterpolator.setTarget(maxValue, time, AnimatedInterpolationMode.Linear);
		}

		if(this.valueProgressBarWidgetDepth != null) {
			this.valueProgressBarWidgetDepth.Adjust();
		}
	}

	private float GetTime(float newValue, float oldValue) {
		// The duration grows with the size of the change and is clamped. A change of 40 gives 0.1,
		// raised to 0.25; 400 gives 1.0; 1000 gives 2.5, lowered to 2.0.
		float time = Mathf.Abs(newValue - oldValue) * this.ANIMATION_TIME_UNIT;
		if(time < this.ANIMATION_TIME_MIN) {
			time = this.ANIMATION_TIME_MIN;
		} else if(time > this.ANIMATION_TIME_MAX) {
			time = this.ANIMATION_TIME_MAX;
		}
		return time;
	}

	private void OnChangeStyle() {
		if(this.valueLabel != null && this.maxValueLabel != null) {
			// The integer comparison of both interpolators delays the max style until the animated
			// numbers have met, not just their targets.
			if(this.value == this.maxValue && this.maxValue > 0 && (int)this.valueInterpolator.value == (int)this.maxValueInterpolator.value) {
				// isMaxStyle makes the colour and sprite change happen once per switch rather than
				// every frame.
				if(!this.isMaxStyle) {
					this.maxValueLabel.color = this.RedColor;
					if(this.foregroundProgressBar != null) {
						this.foregroundProgressBar.spriteName = this.PROGRESS_BAR_FOREGROUND_MAX;
					}
					this.isMaxStyle = true;
				}
			} else if(this.isMaxStyle) {
					this.maxValueLabel.color = Color.white;
				if(this.foregroundProgressBar != null) {
					this.foregroundProgressBar.spriteName = this.PROGRESS_BAR_FOREGROUND_PROGRESSING;
				}
				this.isMaxStyle = false;
			}
		}
	}

	public void Update () {
		if(this.valueLabel != null && this.valueInterpolator.isAnimated) {
			// The value label shows the interpolated value cut to an integer, so 57.8 shows as 57.
			this.valueLabel.text = ((int)this.valueInterpolator.value).ToString();
		}

		if(this.maxValueLabel != null && this.maxValueInterpolator.isAnimated && this.lastInjectedMaxValue != this.maxValueInterpolator.value) {
			this.maxValueLabel.text = Com.NordeVo.Utility.StringUtility.InjectVars(this.MAX, this.maxValueInterpolator.value.ToString());
			this.lastInjectedMaxValue = this.maxValueInterpolator.value;
		}

		if(this.valueProgressBar != null) {
			if(this.valueInterpolator.isAnimated || this.maxValueInterpolator.isAnimated) {
				// During either animation, the bar uses the interpolated value over the target
				// maximum, not over the interpolated maximum.
				this.valueProgressBar.value = this.valueInterpolator.value / this.maxValue;
			}
		}

		this.OnChangeStyle();
	}
}
