/*
 * On receiving a ParticleEvent payload, finds every ParticleSystemResourcesComponent in the loaded
 * scene and destroys its GameObject. A null or non-ParticleEvent payload is ignored, and the event
 * type string is never checked.
 */
using System;
using Soldera.Map.Particles;

namespace Soldera.Map.Particles
{
    public class CmdEndAllParticleSystems : Com.NordeVo.Core.Controller.BasicController
    {
        public override void HandleEvent(String eventType, Com.NordeVo.Core.Event.IEventData data)
        {
            if (data == null)
            {
                return;
            }
            if (!(data is ParticleEvent))
            {
                return;
            }
            ParticleSystemResourcesComponent[] result = UnityEngine.Object.FindObjectsOfType(typeof(ParticleSystemResourcesComponent)) as ParticleSystemResourcesComponent[];
            for (int i = 0; i < result.Length; i++)
            {
                UnityEngine.Object.Destroy(result[i].gameObject);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
    
}
