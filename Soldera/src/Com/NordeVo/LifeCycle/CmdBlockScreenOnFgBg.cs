/*
 * Shows a loader overlay when the app goes to the background or the foreground, and hides it for
 * any other event this command handles. The overlay prefab is created on the first event and kept
 * for later calls. Dispose destroys it.
 */
using System;
using UnityEngine;

using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;

using SOLDERA.UI;


namespace Com.NordeVo.LifeCycle {
  public class CmdBlockScreenOnFgBg : BasicController
  {
    private UnityEngine.GameObject overlayGo;
    private LoaderOverlayItem overlayLayer;

    public CmdBlockScreenOnFgBg() : base() {
    }
		
    public override void HandleEvent (string eventType, IEventData data) {
		
      // This is read before anything else happens, because the overlay timer is armed only when no
      // LifeCycleUtility locker is registered.
      bool bLockEvent = !LifeCycleUtility.IsLocked;

      if(null == overlayLayer) {
        
        // If the prefab fails to load, the method returns early. overlayLayer is still null then,
        // so the next event tries the load again.
        overlayGo = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/Map/LoaderOverlayItem")) as GameObject;
        
        if(null == overlayGo) {
          UnityEngine.Debug.LogWarning("Failed loading LoaderOverlayItem prefab. Aborting.");
          return;
        }
        
        overlayLayer = overlayGo.GetComponentInChildren<LoaderOverlayItem> ();
        overlayLayer.Hide ();
      }
		  
      if(eventType == LifeCycleEvent.EVT_CTR_APP_FOREGROUND
        || eventType == LifeCycleEvent.EVT_CTR_APP_BACKGROUND) {

        if (bLockEvent) {
          // Setting Duration is the only step taken for the two lifecycle events. While any locker
          // is held, these events leave the overlay as it is.
          overlayLayer.Duration = 3.0f;
        }
      } else {
        overlayLayer.Hide ();
      }
    }
    
    private void freeOverlay() {
      if(null != overlayGo) {
        UnityEngine.Object.Destroy(overlayGo);
        overlayLayer = null;
      }
    }
    
    
    public override void Dispose() {
      
      freeOverlay();
      
      base.Dispose();
    }
  }
}
