/*
 * Forwards a mouse-up on this object to the stored callback along with the stored widget, and logs
 * a message when no callback is set.
 */
using UnityEngine;

public class UI_HighlighterInterceptor : MonoBehaviour
{
	public UI_HighlighterInterceptorFunction interceptorFunction;
	public UIWidget widget;
	
	public void set(UIWidget widget, UI_HighlighterInterceptorFunction callback)
	{
		this.widget = widget;
		this.interceptorFunction = callback;
	}
	
	private void OnMouseUp()
	{
		if(interceptorFunction != null)
		{
			interceptorFunction.Invoke(widget);
		}
		else
		{
			Debug.Log ("UI_HighlighterInterceptorFunction: no interceptor function on " + name);
		}
	}
}
