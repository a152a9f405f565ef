/*
 * Turns particle events into resource-flight effects that fly from a source toward a header icon.
 * HandleEvent routes by event type: a single start, a batch start, or tearing down every system
 * this controller started. Each start checks the event, picks a destination icon, material,
 * died-event names and sound from the particle type, then builds the source from the entity's type
 * and instantiates a prefab component. Every started system goes into livingSystems and gets
 * removeParticleSystem as its will-destroy callback, so the list drops systems that end on their
 * own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SOLDERA.Map.Utils;
using SOLDERA.Tile;
using Soldera.Map.Particles;
using UnityEngine;
using SOLDERA.Header;
using SOLDERA.Map;
using Soldera;
using SOLDERA.Sound;
using SOLDERA.HQ;
using Shop;


namespace Soldera.Map.Particles
{
    public class CmdManageParticleSystems : Com.NordeVo.Core.Controller.BasicController
    {
        /// <summary>
        /// Upper bound applied to the particle count of every system started here, after any
        /// explosion sprite-count mapping.
        /// </summary>
        public const int MAX_PARTICLES_IN_ONE_SYSTEM = 100;

        /// <summary>
        /// Systems started by this controller and not yet reported as destroyed, either through
        /// their DispatchWillDestroy callback or by endAllParticleSystems.
        /// </summary>
        private List<IParticleSystemResourcesComponent> livingSystems = new List<IParticleSystemResourcesComponent>();
        
        /// <summary>
        /// The payload is cast with as, so a non-ParticleEvent becomes null; the start paths return
        /// early on null and the end-all path never reads it. Unknown event types do nothing.
        /// </summary>
        public override void HandleEvent(String eventType, Com.NordeVo.Core.Event.IEventData data)
        {
            ParticleEvent evt = data as ParticleEvent;

            if(eventType == "EVT_CTRL_PARTICLE_START_NEW_SYSTEM")
            {
                startParticleSystem(evt);
            }
            else if(eventType == "EVT_CTRL_PARTICLE_END_ALL_SYSTEMS")
            {
                endAllParticleSystems();
            }
            else if(eventType == "EVT_CTRL_PARTICLE_MULTIPLE_SYSTEMS")
            {
                startMultipleSystems(evt);
            }
        }

        private void endAllParticleSystems()
        {
            for (int i = 0; i < livingSystems.Count; i++)
            {
                //get rid of old system
                livingSystems[i].DispatchWillDestroy = null;
                // The callback was cleared just above, so if destroying would invoke it,
                // removeParticleSystem does not run and the list is not shrunk while it is walked
                // by index.
                livingSystems[i].DestroySystem();
                UnityEngine.Object.Destroy(livingSystems[i].GameObject);
            }
            // Cleared in one step after the loop, because the callbacks that would have removed
            // entries one by one were detached.
            livingSystems.Clear();
        }

        /// <summary>
        /// Will-destroy callback handed to every started system; an unknown or already removed
        /// system is ignored.
        /// </summary>
        private void removeParticleSystem(IParticleSystemResourcesComponent syst)
        {
            if (livingSystems.Contains(syst))
            {
                livingSystems.Remove(syst);
            }
        }

        /// <summary>
        /// Starts one system per resource field in evt.multiple that is above zero, in the fixed
        /// order CC1, CC2, CC3, TC, SC, IP, XP. For example, cc2 = 4 and xp = 10 start a CC2 system
        /// of 4 and then an XP system of 10.
        /// </summary>
        private void startMultipleSystems(ParticleEvent evt)
        {
            if (evt == null)
            {
                return;
            }
            if (evt.multiple.cc1 > 0)
            {
                startSystemFromMultiple(evt, SolderaParticleType.CC1, evt.multiple.cc1);
            }
            if (evt.multiple.cc2 > 0)
            {
                startSystemFromMultiple(evt, SolderaParticleType.CC2, evt.multiple.cc2);
            }
            if (evt.multiple.cc3 > 0)
            {
                startSystemFromMultiple(evt, SolderaParticleType.CC3, evt.multiple.cc3);
            }
            if (evt.multiple.tc > 0)
            {
                startSystemFromMultiple(evt, SolderaParticleType.TC, evt.multiple.tc);
            }
            if (evt.multiple.sc > 0)
            {
                startSystemFromMultiple(evt, SolderaParticleType.SC, evt.multiple.sc);
            }
            if (evt.multiple.ip > 0)
            {
                startSystemFromMultiple(evt, SolderaParticleType.IP, evt.multiple.ip);
            }
            if (evt.multiple.xp > 0)
            {
                startSystemFromMultiple(evt, SolderaParticleType.XP, evt.multiple.xp);
            }
        }

        /// <summary>
        /// Overwrites ParticleType and ParticlesCount on the shared event before starting. After a
        /// batch, the event therefore holds the values of the last type started.
        /// </summary>
        private void startSystemFromMultiple(ParticleEvent evt, SolderaParticleType particleType, int particleCount)
        {
            evt.ParticleType = particleType;
            evt.ParticlesCount = particleCount;
            startParticleSystem(evt);
        }

        /// <summary>
        /// Every check that fails returns silently, so no system is created and nothing is added to
        /// livingSystems.
        /// </summary>
        private void startParticleSystem(ParticleEvent evt)
        {
            if (evt == null)
            {
                return;
            }
            int numParts = evt.ParticlesCount;
            if (numParts < 1)
            {
                return;
            }
            // For an explosion that is not influence points, the requested amount is mapped
            // through GetSpriteCount before the cap. IP explosions and plain particle systems use
            // the raw count.
            if (evt.FxType == ParticleEvent.SystemType.Explosion && evt.ParticleType != SolderaParticleType.IP)
            {
                numParts = SolderaParticleSystem_ResourcesExplosion.GetSpriteCount(numParts);
            }
            // Cap example: a Particle-type event asking for 250 ends with 100 particles, and one
            // asking for 30 keeps 30.
            numParts = Math.Min(numParts, MAX_PARTICLES_IN_ONE_SYSTEM);
            
            SolderaParticleType particleType = evt.ParticleType;
            // NONE has no destination or material, so nothing is started.
            if (particleType == SolderaParticleType.NONE)
            {
                return;
            }

            // The source must be set, because it is the only thing that chooses which of the
            // branches below places the system.
            object sourceEntity = evt.SourceEntity;
            if (sourceEntity == null)
            {
                return;
            }

            HeaderManager _headerManager = HeaderManager.GetInstance();
            if (_headerManager == null)
            {
                return;
            }
            UIWidget destination = null;

            Material partMat = null;

            // Defaults to the XP event names. Any type the switch does not handle leaves
            // destination null and returns below, so these defaults are never used.
            String particleDiedEvt = "EVT_PARTICLE_RESOURCE_XP_PARTICLE_DIED";
            String systemDiedEvt = "EVT_PARTICLE_RESOURCE_XP_SYSTEM_DIED";

            switch (particleType)
            {
                case SolderaParticleType.CC1:
                    destination = _headerManager.GetCurrencyIcon(CurrencyType.CONSTRUCTION_CURRENCY_1);
                    partMat = Resources.Load<Material>("MapFX/Particles/ParticleWood");
                    particleDiedEvt = "EVT_PARTICLE_RESOURCE_CC1_PARTICLE_DIED";
                    systemDiedEvt = "EVT_PARTICLE_RESOURCE_CC1_SYSTEM_DIED";
                    // The "on" harvest sound plays when the flight starts. CmdParticleBumpHeader
                    // plays the matching sounds as particles arrive.
                    SoundFxManager.Instance.PlaySound(SoundIds.HARVEST_CC1_ON);
                    break;
                case SolderaParticleType.CC2:
                    destination = _headerManager.GetCurrencyIcon(CurrencyType.CONSTRUCTION_CURRENCY_2);
                    partMat = Resources.Load<Material>("MapFX/Particles/ParticleSteel");
                    particleDiedEvt = "EVT_PARTICLE_RESOURCE_CC2_PARTICLE_DIED";
                    systemDiedEvt = "EVT_PARTICLE_RESOURCE_CC2_SYSTEM_DIED";
                    SoundFxManager.Instance.PlaySound(SoundIds.HARVEST_CC2_ON);
                    break;
                case SolderaParticleType.CC3:
                    destination = _headerManager.GetCurrencyIcon(CurrencyType.CONSTRUCTION_CURRENCY_3);
                    partMat = Resources.Load<Material>("MapFX/Particles/ParticleElectricity");
                    particleDiedEvt = "EVT_PARTICLE_RESOURCE_CC3_PARTICLE_DIED";
                    systemDiedEvt = "EVT_PARTICLE_RESOURCE_CC3_SYSTEM_DIED";
                    SoundFxManager.Instance.PlaySound(SoundIds.HARVEST_CC3_ON);
                    break;
                case SolderaParticleType.TC:
                    destination = _headerManager.GetCurrencyIcon(CurrencyType.TROOP_CURRENCY);
                    partMat = Resources.Load<Material>("MapFX/Particles/ParticleJambon");
                    particleDiedEvt = "EVT_PARTICLE_RESOURCE_TC_PARTICLE_DIED";
                    systemDiedEvt = "EVT_PARTICLE_RESOURCE_TC_SYSTEM_DIED";
                    SoundFxManager.Instance.PlaySound(SoundIds.HARVEST_TC_ON);
                    break;
                case SolderaParticleType.SC:
                    destination = _headerManager.GetCurrencyIcon(CurrencyType.STRONG_CURRENCY);
                    partMat = Resources.Load<Material>("MapFX/Particles/ParticleFuel");
                    particleDiedEvt = "EVT_PARTICLE_RESOURCE_SC_PARTICLE_DIED";
                    systemDiedEvt = "EVT_PARTICLE_RESOURCE_SC_SYSTEM_DIED";
                    SoundFxManager.Instance.PlaySound(SoundIds.HARVEST_SC_ON);
                    break;
                // Influence points start without a sound.
                case SolderaParticleType.IP:
                    destination = _headerManager.GetInfluencePointsIcon();
                    partMat = Resources.Load<Material>("MapFX/Particles/ParticleInfluence");
                    particleDiedEvt = "EVT_PARTICLE_RESOURCE_IP_PARTICLE_DIED";
                    systemDiedEvt = "EVT_PARTICLE_RESOURCE_IP_SYSTEM_DIED";
                    break;
                case SolderaParticleType.XP:
                    destination = _headerManager.GetXPIcon();
                    partMat = Resources.Load<Material>("MapFX/Particles/ParticleXP");
                    particleDiedEvt = "EVT_PARTICLE_RESOURCE_XP_PARTICLE_DIED";
                    systemDiedEvt = "EVT_PARTICLE_RESOURCE_XP_SYSTEM_DIED";
                    SoundFxManager.Instance.PlaySound(SoundIds.HARVEST_XP_ON);
                    break;
                default:
                    break;
            }

            // Returns when the type had no case or the header had no icon for it.
            if (null == destination)
            {
                return;
            }
            
            // For a vehicle, the source widget comes from the vehicle's tile in the HQ screen:
            // HQUI, then tile, then HQTileUI, then its UIWidget. A missing link at any step
            // returns before a prefab is instantiated.
            if (sourceEntity is HQ.IVehicle)
            {
                UnityEngine.Object hqUio = UnityEngine.Object.FindObjectOfType(typeof(HQUI));
                if (null == hqUio)
                {
                    return;
                }
                else
                {
                    HQUI hq = hqUio as HQUI;
                    
                    SOLDERA.Tile.Tile tt = hq.GetVehicleTile((HQ.IVehicle)sourceEntity);
                    if (null == tt)
                    {
                        return;
                    }
                    HQTileUI data = (HQTileUI)tt.GetData();
                    
                    if (null == data)
                    {
                        return;
                    }
                    
                    UIWidget sourcePos = data.GetComponent<UIWidget>();
                    if (null == sourcePos)
                    {
                        return;
                    }
                    
                    ParticleSystemResourcesComponent sys = (ParticleSystemResourcesComponent)getSystemComponent(evt);
                    sys.source = sourcePos;
                    sys.destination = destination;
                    sys.ParticleDiedEventType = particleDiedEvt;
                    sys.SystemDiedEventType = systemDiedEvt;
                    sys.ParticlesCount = numParts;
                    // Lets the system remove itself from livingSystems when it is destroyed by
                    // means other than endAllParticleSystems.
                    sys.DispatchWillDestroy = removeParticleSystem;
                    livingSystems.Add(sys);
                    // With no material loaded, the prefab keeps its own material.
                    if (partMat != null)
                    {
                        sys.particleSystemMaterial = partMat;
                    }
                }
            }
            else if (sourceEntity is IBuildingOwned)
            {
                ParticleSystemResourcesComponent sys = (ParticleSystemResourcesComponent)getSystemComponent(evt);
                sys.sprite = SOLDERA.Map.Map.Instance.getLayer<MapLayerSprites>().GetTerritorySprite(evt.TerritoryId);
                sys.destination = destination;
                sys.ParticleDiedEventType = particleDiedEvt;
                sys.SystemDiedEventType = systemDiedEvt;
                sys.ParticlesCount = numParts;
                sys.DispatchWillDestroy = removeParticleSystem;
                livingSystems.Add(sys);
                if (partMat != null)
                {
                    sys.particleSystemMaterial = partMat;
                }
            }
            else if (sourceEntity is SecureZoneFx)
            {
                // For a secure-zone effect, the source is the UIWidget on its NGUI component.
                UIWidget sourcePos = (sourceEntity as SecureZoneFx).NguiComponent.GetComponent<UIWidget>();
                if (null == sourcePos)
                {
                    return;
                }
                
                ParticleSystemResourcesComponent sys = (ParticleSystemResourcesComponent)getSystemComponent(evt);
                sys.source = sourcePos;
                sys.destination = destination;
                sys.ParticleDiedEventType = particleDiedEvt;
                sys.SystemDiedEventType = systemDiedEvt;
                sys.ParticlesCount = numParts;
                sys.DispatchWillDestroy = removeParticleSystem;
                livingSystems.Add(sys);
                if (partMat != null)
                {
                    sys.particleSystemMaterial = partMat;
                }
            }
            else if (sourceEntity is UIWidget)
            {
                IParticleSystemResourcesComponent sys = (IParticleSystemResourcesComponent)(object)getSystemComponent(evt);
                sys.source = sourceEntity as UIWidget;
                sys.PositionOffset = evt.PositionOffset;
                sys.DestinationOffset = evt.DestinationOffset;
                sys.destination = destination;
                sys.ParticleDiedEventType = particleDiedEvt;
                sys.SystemDiedEventType = systemDiedEvt;
                sys.ParticlesCount = numParts;
                sys.DispatchWillDestroy = removeParticleSystem;
                livingSystems.Add(sys);
                if (partMat != null)
                {
                    sys.ParticleSystemMaterial = partMat;
                }
            }

        }

        /// <summary>
        /// Loads and instantiates a fresh prefab on every call. Particle picks the resources
        /// prefab; any other FxType picks the explosion prefab and returns its explosion component.
        /// </summary>
        private UnityEngine.Component getSystemComponent(ParticleEvent evt)
        {
            if (evt.FxType == ParticleEvent.SystemType.Particle)
            {
                UnityEngine.Object prefab = Resources.Load("MapFX/Particles/Particles_Resources_Prefab");
                GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
                return go.GetComponent<ParticleSystemResourcesComponent>();
            }
            else
            {
                UnityEngine.Object prefab = Resources.Load("MapFX/Particles/Particles_ResourcesExplosion_Prefab");
                GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
                return go.GetComponent<ParticleSystemResourcesExplosionComponent>();
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
