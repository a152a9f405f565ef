/*
 * Wraps a serialized bool and notifies registered callbacks only when the value changes to true;
 * setting the same value, setting false and constructing never notify.
 */
using UnityEngine;
using System;

[Serializable]
public class ObservedBoolProperty {
    [SerializeField]
    private bool enabled;
    [HideInInspector]
    public bool Enabled {
        get { return enabled; }
        set {
            if(enabled == value) return;
            this.enabled = value;

            if(enabled && Callback != null) Callback(enabled);
        } // set
    } // Enabled

    private PropertyChangedCallback Callback;
    public void RegisterCallback(PropertyChangedCallback callback) {
        // Removing first means registering the same callback twice still calls it only once.
        Callback -= callback;
        Callback += callback;
    }
    public void UnregisterCallback(PropertyChangedCallback callback) {
        Callback -= callback;
    }
    public ObservedBoolProperty(bool mode = false) {
        enabled = mode;
    }

    public delegate void PropertyChangedCallback(bool mode);

}
