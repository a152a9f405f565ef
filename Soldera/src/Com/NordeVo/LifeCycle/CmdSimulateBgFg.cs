/*
 * Runs a background-then-foreground cycle by calling the plugin's OnApplicationPause with true and
 * then false, in that order, whatever event arrives.
 */
using UnityEngine;

using Com.NordeVo.Core;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;

namespace Com.NordeVo.LifeCycle
{
  public class CmdSimulateBgFg : BasicController {

    private Plugin _plugin;

    public CmdSimulateBgFg(Plugin plugin) 	: base() {
      _plugin = plugin;
    }

    public override void HandleEvent (string eventType, IEventData data) {
      _plugin.OnApplicationPause(true);
      _plugin.OnApplicationPause(false);
    }

    public override void Dispose() {

      _plugin = null;
    }
  }
}
