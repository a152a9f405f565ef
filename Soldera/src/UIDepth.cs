/*
 * Gives each component a block of NGUI widget depths at Start, taken from a static counter shared
 * by all instances. It also lets one instance at a time raise its widgets by a large offset.
 * BringOnTop and RestoreDepth only mark the change; Update applies it on the next frame.
 */
using UnityEngine;
using SOLDERA.Utility;

public class UIDepth : MonoBehaviour
{
	private static int GLOBAL_DEPTH = 100;
	private static int GLOBAL_DEPTH_OFFSET = 10;
	private static int GLOBAL_DEPTH_ON_TOP_OFFSET = 10000;

	private int depth;

	private bool isCalculateDepth;

	private static UIDepth topComponent;
	
	//----------------------------------------------
	// Unity API
	//----------------------------------------------
	public void Start()
	{
		depth = GLOBAL_DEPTH + GLOBAL_DEPTH_OFFSET;
		// The first instance to start gets depth 110. The value NormalizeWidgetDepths returns
		// becomes the base for the next instance to start.
		GLOBAL_DEPTH = NGUIUtility.GetInstance().NormalizeWidgetDepths(this.gameObject, depth);
	}

	public bool IsOnTop()
	{
		return (null != topComponent && topComponent == this);
	}

	public void BringOnTop()
	{
		if (topComponent == this)
		{
			return;
		}
		
		if (null != topComponent)
		{
			topComponent.RestoreDepth();
		}
		
		topComponent = this;
		isCalculateDepth = true;
	}
	
	private void RestoreDepth()
	{
		if (topComponent == this)
		{
			topComponent = null;
		}
		
		isCalculateDepth = true;
	}

	//----------------------------------------------
	// MonoBehavior Update()
	//----------------------------------------------
	public void Update()
	{
		if (isCalculateDepth)
		{
			int newDepth = depth;
			if (IsOnTop())
			{
				// On top, a depth of 110 becomes 10110.
				newDepth = depth + GLOBAL_DEPTH_ON_TOP_OFFSET;
			}
			else
			{
				newDepth = depth;
			}

			NGUIUtility.GetInstance().NormalizeWidgetDepths(this.gameObject, newDepth);
			isCalculateDepth = false;
		}
	}
}
