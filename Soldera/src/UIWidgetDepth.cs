/*
 * Sets this widget's NGUI depth relative to a reference widget, which is respect or else the
 * parent, whenever it starts, is enabled or is reparented. The chosen mode gives one target depth:
 * next to the reference's own depth, beyond the min or max found over its whole subtree, or the
 * fixed stickDepth. NGUIUtility then applies that depth to this object.
 */
using UnityEngine;

using SOLDERA.UI;
using SOLDERA.Primitive;
using SOLDERA.Utility;

public class UIWidgetDepth : MonoBehaviour {

    public enum Depth {
        None        = 0,
        Above       = 1,
        AboveAll    = 2,
        Below       = 3,
        BelowAll    = 4,
        Equal       = 5,
        Stick       = 6,
    };

	private Transform root;
	
	public Transform respect = null;
	
	public Depth depth = Depth.None;
	
	public int stickDepth = 0;
	
	public bool stickChildren = false;
	
	// Use this for initialization
	public void Awake() {
        root = gameObject.transform;
    }

    public void Start () {
        Adjust();
	}
	
	public void OnTransformParentChanged() {
		Adjust();
	}
	
	/// <summary>
	/// Returns the min and max depth over the widget and all its child widgets, inactive ones
	/// included.
	/// </summary>
	private MinMax GetDepth(UIWidget widget) {
		MinMax result = MinMax.Extreme();
		result.min = widget.depth;
		result.max = widget.depth;
		
		UIWidget[] list = widget.GetComponentsInChildren<UIWidget>(true);
		foreach (UIWidget p in list) {
			if (p.depth < result.min) {
				result.min = p.depth;
			} else if (p.depth > result.max) {
				result.max = p.depth;
			}
		}
		
		return result;
	}

    public void Adjust()
    {	
		if (depth == Depth.None) {
			return;
		}
		
		if (null == root) {
			return;
		}
		
		// Nothing happens without a reference transform, or unless both objects carry a UIWidget.
		Transform reference = respect;
		if (null == reference) {
			
			reference = root.parent;
			if (null == reference) {
				return;
			}
			
		}
		
		UIWidget root_widget	= root.GetComponent<UIWidget>();
		UIWidget respect_widget = reference.GetComponent<UIWidget>();
		
		if (null != root_widget && null != respect_widget) {		   
			
			
			MinMax respect_depth_min_max = GetDepth(respect_widget);
			// Unmatched modes leave the depth at 0.
			int new_depth = 0;
			if (depth == Depth.Above) {
				new_depth = respect_widget.depth + 1;
			} else if (depth == Depth.AboveAll) {
				// Example: a reference at depth 5 with children up to 9 gives Above 6 but AboveAll
				// 10.
				new_depth = (int)respect_depth_min_max.max + 1;
			} else if (depth == Depth.Below) {
				new_depth = respect_widget.depth - 1;
			} else if (depth == Depth.BelowAll) {
				new_depth = (int)respect_depth_min_max.min - 1;
			} else if (depth == Depth.Equal) {
				new_depth = respect_widget.depth;
			} else if (depth == Depth.Stick) {
				new_depth = stickDepth;
			}
			
			NGUIUtility.GetInstance().AdjustWidgetDepths(gameObject, new_depth);
		}
    }
	
	public void OnEnable() {
	   Adjust();
	}
	
	public void OnDisable() {
		
	}

	// Update is called once per frame
	public void Update () {
	
	}
}
