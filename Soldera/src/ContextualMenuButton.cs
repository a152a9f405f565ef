/*
 * A contextual-menu button that slides vertically between its laid-out position and a hidden spot
 * below its parent widget. Update copies a Vector3_Interpolator's value onto the transform each
 * frame. Init must run first, because it captures both positions and creates the interpolator.
 * Show and Hide ignore calls while an animation is running, keep the current x so only y moves,
 * and fire the will/did callbacks around the slide.
 */
using UnityEngine;
using SOLDERA.Map.Managers;
using SOLDERA.Map.Sprite;
using SOLDERA.Utility;	

public class ContextualMenuButton : Com.NordeVo.Core.Event.MonoBehaviourDispatcher {

	Transform root;

	public delegate void MenuContextualItemCallback(ContextualMenuButton item);
	public MenuContextualItemCallback OnWillAppear;
	public MenuContextualItemCallback OnDidAppear;
	public MenuContextualItemCallback OnWillDisappear;
	public MenuContextualItemCallback OnDidDisappear;

	bool isAnimating = false;	

	Vector3 toPosition = Vector3.zero;
	Vector3 fromPosition = Vector3.zero;

	Vector3_Interpolator interpolator;

	public AnimationCurve animCurve;

	public float speedAnim = 0.25f;

	public void Init()
	{
		root = gameObject.transform;

		toPosition = root.localPosition;

		fromPosition = root.localPosition;
		// The hidden y sits below the parent. For a parent 100 high and a button 40 high, it is
		// -50 - 20 - 20 = -90.
		fromPosition.y = -root.parent.GetComponent<UIWidget>().height / 2 - root.GetComponent<UIWidget>().height / 2 - 20;

		interpolator = new Vector3_Interpolator(fromPosition);

		Reset();		
	}

	void Start () {	

	}

	public void Reset () {		
		root.localPosition = fromPosition;

		isAnimating = false;
		
		// HIDE BUTTON
		Hide(0, true);
	}

	// Update is called once per frame
	void Update () {		
		if(interpolator.isAnimated)
		{
			root.localPosition = interpolator.value;
		}   		
	}

	public void SetListener () {
		
	}

	public void Show (float tweenPositionDuration) {		
		if(isAnimating)
		{
			return;
		}

		// INIT ANIMATION				
		if(OnWillAppear != null)
		{
			OnWillAppear(this);
		}

		toPosition.x = root.localPosition.x;
		fromPosition.x = root.localPosition.x;

		// SET ANIMATION POSITION FIRST
		interpolator.setTarget(fromPosition, 0, 0, animCurve);
		root.localPosition = interpolator.value;

		// SHOW ANIMATE
		interpolator.setTarget(toPosition, speedAnim, tweenPositionDuration, animCurve);
		// Each Show or Hide replaces this callback, so only the latest animation's end fires
		// OnDidAppear or OnDidDisappear.
		interpolator.interpolationEndedCallback = () => {
			isAnimating = false;			

			if(OnDidAppear != null)
			{
				OnDidAppear(this);
			}
		};

		isAnimating = true;
	}

	public bool IsAnimating()
	{
		return isAnimating;
	}

	public void Hide (float tweenPositionDuration, bool reset) {
		if(isAnimating)
		{
			return;
		}

		if(!reset)
		{
			if(OnWillDisappear != null)
			{
				OnWillDisappear(this);
			}
		}		

		toPosition.x = root.localPosition.x;
		fromPosition.x = root.localPosition.x;

		// SET ANIMATION POSITION FIRST
		interpolator.setTarget(toPosition, 0, 0, animCurve);
		root.localPosition = interpolator.value;

		// HIDE ANIMATE
		interpolator.setTarget(fromPosition, speedAnim, tweenPositionDuration, animCurve);
		interpolator.interpolationEndedCallback = () => {
			isAnimating = false;			

			if(OnDidDisappear != null)
			{
				OnDidDisappear(this);
			}
		};

		// When resetting, isAnimating stays false, so a Show right after a reset is not blocked.
		if(!reset)
		{
			isAnimating = true;
		}
	}
}
