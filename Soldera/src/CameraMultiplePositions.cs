/*
 * Moves the camera between named preset views. MoveToCamera picks matching entries, and two
 * Vector3_Interpolator instances animate the position and the look-at point over animationTime
 * along animationCurve. Update applies their values only while they are animating.
 */
using System;
using UnityEngine;
using SOLDERA.Map.Sprite;
using Soldera.Map.FpsCheck;

/**
 * This class animates the camera across multiple positions. 
 * */
public class CameraMultiplePositions : MonoBehaviour
{
	[Serializable]
	public class CameraInfo
	{
		public string name;

		public Vector3 position;
		public Vector3 interest;
	}

	public float animationTime = 1.0f;
	public AnimationCurve animationCurve;
	public CameraInfo[] cameras = new CameraInfo[0];

	private SOLDERA.Map.Sprite.Vector3_Interpolator position;
	private SOLDERA.Map.Sprite.Vector3_Interpolator interest;
	

	private void Awake()
	{
		position = new Vector3_Interpolator(transform.position);
		// The starting look-at point is 3 units ahead along the current forward direction.
		interest = new Vector3_Interpolator(transform.position + transform.forward * 3);

		position.clampOutput = interest.clampOutput = false;
	}

	private void moveTo(CameraInfo target)
	{
		position.setTarget(target.position, animationTime, 0, animationCurve);
		interest.setTarget(target.interest, animationTime, 0, animationCurve);
	}
	
	public void MoveToCamera(string cameraName)
	{
		for(int i = 0; i < cameras.Length; i++)
		{
			// The loop has no break, so moveTo runs for every entry with a matching name; an
			// unknown name leaves the camera unchanged.
			if(cameras[i].name == cameraName)
			{
				moveTo(cameras[i]);
			}
		}
	}

	private void Update()
	{
		if (position.isAnimated)
			transform.position = position.updateAndGetCurrentValue();

		if (interest.isAnimated)
			transform.LookAt(interest.updateAndGetCurrentValue());
	}
}
