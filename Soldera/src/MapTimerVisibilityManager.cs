/*
 * Keeps a static list of timer objects with no duplicates. ShowTimers is the handler for the timer
 * visibility level flag, and it also drops entries whose objects have been destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

class MapTimerVisibilityManager {

    private static List<GameObject> timers = new List<GameObject>();

    public static void Register(GameObject timerObject) {
        if(!timers.Contains(timerObject))
            timers.Add(timerObject);
    }
    public static void Unregister(GameObject timerObject) {
        if(timers.Contains(timerObject))
            timers.Remove(timerObject);
    }
    public static void UnregisterAll() {
        timers.Clear();
    }

    private static List<GameObject> removed = new List<GameObject>();
    public static void ShowTimers(bool mode) {
        removed.Clear();
        for(int i = 0; i < timers.Count; i++) {
            // Unity's overloaded equality treats destroyed objects as null; they are collected
            // first and removed after the loop, so removal does not shift indexes mid-iteration.
            if(timers[i] == null) {
                removed.Add(timers[i]);
                continue;
            }
            else
                timers[i].SetActive(mode);
        }
        for(int i = 0; i < removed.Count; i++)
            timers.Remove(removed[i]);
    }
}
