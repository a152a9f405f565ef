/*
 * Keeps a static set of locker types that hold the app's lifecycle loader, and the app counts as
 * locked while any locker is registered. Lock adds or removes one locker type and returns false
 * only for NONE.
 */
using System;
using System.Collections.Generic;

namespace Com.NordeVo.LifeCycle
{
  public static class LifeCycleUtility
  {
    /// <summary>
    /// Because this is const false, _log and LogLockers print nothing.
    /// </summary>
    private const bool _bLog = false;

    // -------- Globals (static) --------

    // static list of blockers using a life cycle loader / loader overlay
    private static List< LifeCycleLockerType > _lockers = new List<LifeCycleLockerType>();

    // Allow inline implicit state read of a booleanized information.
    public static bool IsLocked{ get { return (_lockers.Count > 0); } }

    // -------- Methods (static) --------

    public static bool Lock(bool locked, LifeCycleLockerType locker)
    {
      string currentAction = locked?"lock":"unlock";

      if(locker == LifeCycleLockerType.NONE) { _log("tried to "+currentAction+", but bad locker type!"); return false; }
    
      // Each locker type is stored at most once. A second lock with the same type is ignored, and
      // a single unlock releases it no matter how often it was locked.
      if(locked) {
        if (_lockers.Contains(locker)) {
          _log("tried to "+currentAction+", locker '"+locker+"' already added!"); return true;
        }

        _log("succeed to "+currentAction+" with locker '"+locker+"'!");
        _lockers.Add(locker);
      } else {
        // Unlocking a locker that is not held still returns true, so the return value does not
        // show whether the state changed.
        if (!_lockers.Contains(locker)) {
          _log("tried to "+currentAction+", locker '"+locker+"' is not currently locking!"); return true;
        }

        _log("succeed to "+currentAction+" with locker '"+locker+"'!");
        _lockers.Remove(locker);
      }
      return true;
    }
    
    private static void _log(string toLog) {
      if(_bLog) UnityEngine.Debug.Log(toLog);
    }

    /// <summary>
    /// Log currently registered lockers. 
    /// </summary>
    public static void LogLockers()
    {
      if(!_bLog) return;

      string log = _lockers.Count == 0 ? "No lockers registered" : _lockers.Count + " lockers currently active :";

      for (int p = 0; p < _lockers.Count; p++) log += "\n - " + _lockers[p];

      _log (log);
    }
  }
}
