/*
 * Passes the stored widget to the callback given to set when the mouse button is released over
 * this object. When no callback is set, it logs the object's name instead.
 */
using UnityEngine;

public class TutorialScriptInterceptor : MonoBehaviour {
    public TutorialScriptInterceptorFunction interceptorFunction;
	public UIWidget widget;
	
	public void set(UIWidget widget, TutorialScriptInterceptorFunction callback)
    {
		this.widget = widget;
        interceptorFunction = callback;
    }
    private void OnMouseUp()
    {
        if (interceptorFunction != null)
        {
            interceptorFunction(widget);
        }
        else
        {
            Debug.Log("TutorialScriptInterceptor: no interceptor function on " + name);
        }
    }
}
