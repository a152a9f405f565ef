/*
 * Shows the boss-killed panel and animates its numbers. ShowBossKilledInfo scales the panel in
 * from zero or out from one, and a hide deactivates the panel only once the shrink ends.
 * SetInfluencePoints stores a count and, after a delay, makes the label count up linearly from 0
 * to it; a small bounce of the label scale follows. Update creates the missing interpolators and
 * copies their current values into the label text and the transforms each frame. A stored count of
 * -1 means no count is set.
 */
using UnityEngine;
using SOLDERA.Map.Sprite;

public class CommRoomBossUI : MonoBehaviour
{

	public UIWidget bossKilledInfo;
	
	public UILabel bossKilledLabel;
	public UILabel bossKilledSubLabel;
	public UILabel influencePointsLabel;

	public UIButton ContinueButton;

	public UILabel ContinueLabel;
	
	public NguiGradeUp glowFX;
	
	public float AnimationDuration = 3f;

	private FloatInterpolator influencePointsAnimated;
	private Vector3_Interpolator influencePointsScale;
	
	private Vector3_Interpolator mainScale = new Vector3_Interpolator(Vector3.one);

	public float scaleAnimationDuration = 0.25f;

	private Vector3 maxBounce = Vector3.one * 1.25f;
	
	private int _influencePoints;

	public void ShowContinueButton (bool mode)
	{
		ContinueButton.gameObject.SetActive(mode);
	}

	public void SetContinueCallback(EventDelegate continueCallback) {
		ContinueButton.onClick.Remove(continueCallback);
		ContinueButton.onClick.Add(continueCallback);
	}
	
	public void ShowBossKilledInfo(bool mode, int scAmount = -1, float delay = 0)
	{
		if(mode) {
			bossKilledInfo.gameObject.SetActive(mode);
		}
		if(!mode) {
			_influencePoints = -1;
		}
		if(scAmount != -1) {
			SetInfluencePoints(scAmount, 0);
		}
		glowFX.enabled = mode;
		
		// The first call sets the starting scale to the opposite end, so a show always grows from
		// zero and a hide always shrinks from one, wherever the last animation stopped.
		mainScale.setTarget(mode?Vector3.zero:Vector3.one);
		mainScale.setTarget(mode?Vector3.one:Vector3.zero, scaleAnimationDuration);
		// A hide deactivates the panel only in the end callback, so the shrink stays visible. A
		// show clears the callback, so a hide still in progress cannot deactivate a panel that is
		// being shown again.
		if(!mode) {
			mainScale.interpolationEndedCallback = delegate() {
				bossKilledInfo.gameObject.SetActive(mode);
			};
		} else {
			mainScale.interpolationEndedCallback = null;
		}
	}
	
	public void SetInfluencePoints(int influencePoints, float delay = 0)
	{
		_influencePoints = influencePoints;
		
		// MonoBehaviour.Invoke calls the method by its name string after delay seconds, so this
		// string must match interpolateIPs exactly.
		Invoke("interpolateIPs", delay);
	}

	void interpolateIPs ()
	{
		Debug.Log("will set target");
		if(influencePointsAnimated == null) {
			influencePointsAnimated = new FloatInterpolator(0);
			influencePointsAnimated.interpolationEndedCallback = bounce;
		}
		// The count restarts at 0 on every call. For a count of 50 and a duration of 3, the value
		// rises by about 16.7 per second and calls bounce when it ends.
		influencePointsAnimated.setTarget(0);
		influencePointsAnimated.setTarget(_influencePoints, AnimationDuration, AnimatedInterpolationMode.Linear); 
	}
	
	/// <summary>
	/// Interpolators are created lazily here; the count interpolator may also be created when a count
	/// is set before the first frame.
	/// </summary>
	private void Update () {
		if(influencePointsAnimated == null) {
			influencePointsAnimated = new FloatInterpolator(0);
			influencePointsAnimated.interpolationEndedCallback = bounce;
		}
		if(influencePointsScale == null) {
			influencePointsScale = new Vector3_Interpolator(Vector3.one);
		}
		if(influencePointsAnimated.isAnimated) {
			// Adding 0.5 before truncating rounds to the nearest whole number, so 12.6 shows as
			// 13. When no animation runs, the final stored count is shown unless it is -1.
			influencePointsLabel.text = ((int)(influencePointsAnimated.value + 0.5f)).ToString();
		} else if(_influencePoints != -1) {
			influencePointsLabel.text = _influencePoints.ToString();
		}
		if(influencePointsScale.isAnimated) {
			influencePointsLabel.transform.localScale = influencePointsScale.value;
		}
		if(mainScale.isAnimated) {
			bossKilledInfo.transform.localScale = mainScale.value;
		}
	}
	
	private void bounce () {
		// bounce can fire before the first Update has created the scale interpolator, and in that
		// case the bounce is skipped.
		if(influencePointsScale == null) return;
		influencePointsScale.setTarget(maxBounce, 0.15f, AnimatedInterpolationMode.Bounce);
	}
}
