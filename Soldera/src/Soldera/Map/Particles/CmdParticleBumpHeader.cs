/*
 * Bumps the matching header icon each time a resource particle of a known type reaches it. Sound
 * is throttled per event type so a burst of arrivals plays at most about one sound every
 * SOUND_TIME seconds. Two dictionaries, keyed by the seven particle-died event names, hold the
 * time accumulated since the last sound and the time of the last event. Unknown event types are
 * ignored.
 */
using System;
using System.Collections.Generic;
using SOLDERA.Header;
using SOLDERA.Tile;
using UnityEngine;
using SOLDERA.Map;
using SOLDERA.Sound;
using Soldera;
using Shop;

/*! 
 * This controller bumps the header icon
 * each time a resource particle reaches it
 */
namespace Soldera.Map.Particles
{
    public class CmdParticleBumpHeader : Com.NordeVo.Core.Controller.BasicController
    {
        /// <summary>
        /// Minimum accumulated seconds between two sounds for the same event type.
        /// </summary>
        readonly float SOUND_TIME = 0.1f;

        /// <summary>
        /// Both dictionaries are keyed by the same seven event names. HandleEvent indexes
        /// lastEventTime with a key it found in currTime, so the two must hold the same keys.
        /// </summary>
        Dictionary<String, float> currTime = new Dictionary<string, float>();
        Dictionary<String, float> lastEventTime = new Dictionary<string, float>();

        static Dictionary<String, int> op;

        public CmdParticleBumpHeader()
        {
            currTime.Add("EVT_PARTICLE_RESOURCE_CC1_PARTICLE_DIED", 0.0f);
            currTime.Add("EVT_PARTICLE_RESOURCE_CC2_PARTICLE_DIED", 0.0f);
            currTime.Add("EVT_PARTICLE_RESOURCE_CC3_PARTICLE_DIED", 0.0f);
            currTime.Add("EVT_PARTICLE_RESOURCE_IP_PARTICLE_DIED", 0.0f);
            currTime.Add("EVT_PARTICLE_RESOURCE_SC_PARTICLE_DIED", 0.0f);
            currTime.Add("EVT_PARTICLE_RESOURCE_TC_PARTICLE_DIED", 0.0f);
            currTime.Add("EVT_PARTICLE_RESOURCE_XP_PARTICLE_DIED", 0.0f);

            lastEventTime.Add("EVT_PARTICLE_RESOURCE_CC1_PARTICLE_DIED", 0.0f);
            lastEventTime.Add("EVT_PARTICLE_RESOURCE_CC2_PARTICLE_DIED", 0.0f);
            lastEventTime.Add("EVT_PARTICLE_RESOURCE_CC3_PARTICLE_DIED", 0.0f);
            lastEventTime.Add("EVT_PARTICLE_RESOURCE_IP_PARTICLE_DIED", 0.0f);
            lastEventTime.Add("EVT_PARTICLE_RESOURCE_SC_PARTICLE_DIED", 0.0f);
            lastEventTime.Add("EVT_PARTICLE_RESOURCE_TC_PARTICLE_DIED", 0.0f);
            lastEventTime.Add("EVT_PARTICLE_RESOURCE_XP_PARTICLE_DIED", 0.0f);
        }

        public override void HandleEvent(String eventType, Com.NordeVo.Core.Event.IEventData data)
        {
            if (currTime.ContainsKey(eventType))
            {
                // Example: events at times 1.00, 1.05 and 1.12. The first gives 0 + 1.00 - 0 =
                // 1.0, which plays a sound and resets to 0. The second gives 0.05, so no sound.
                // The third gives 0.05 + 0.07 = 0.12, so a sound plays.
                currTime[eventType] += Time.time - lastEventTime[eventType];
                bool playSound = (currTime[eventType] >= SOUND_TIME);
                currTime[eventType] = (playSound ? 0.0f : currTime[eventType]);
                // The timing state is updated before the header lookup, so an event that returns
                // early still counts toward throttling.
                lastEventTime[eventType] = Time.time;

                HeaderManager headline = HeaderManager.GetInstance();
                if (headline == null)
                {
                    return;
                }
                switch (eventType)
                {
                    // XP and IP play their "on" sounds on arrival, and the construction and troop
                    // currencies play their "off" sounds.
                    case "EVT_PARTICLE_RESOURCE_XP_PARTICLE_DIED":
                        headline.BumpXPIcon();
                        if (playSound)
                        {
                            SoundFxManager.Instance.PlaySound(SoundIds.HARVEST_XP_ON);
                        }
                        break;
                    case "EVT_PARTICLE_RESOURCE_IP_PARTICLE_DIED":
                        headline.BumpInfluencePointsIcon();
                        if (playSound)
                        {
                            SoundFxManager.Instance.PlaySound(SoundIds.HARVEST_IP_ON);
                        }
                        break;
                    case "EVT_PARTICLE_RESOURCE_CC1_PARTICLE_DIED":
                        headline.BumpCurrencyIcon(CurrencyType.CONSTRUCTION_CURRENCY_1);
                        if (playSound)
                        {
                            SoundFxManager.Instance.PlaySound(SoundIds.HARVEST_CC1_OFF);
                        }
                        break;
                    case "EVT_PARTICLE_RESOURCE_CC2_PARTICLE_DIED":
                        headline.BumpCurrencyIcon(CurrencyType.CONSTRUCTION_CURRENCY_2);
                        if (playSound)
                        {
                            SoundFxManager.Instance.PlaySound(SoundIds.HARVEST_CC2_OFF);
                        }
                        break;
                    case "EVT_PARTICLE_RESOURCE_CC3_PARTICLE_DIED":
                        headline.BumpCurrencyIcon(CurrencyType.CONSTRUCTION_CURRENCY_3);
                        if (playSound)
                        {
                            SoundFxManager.Instance.PlaySound(SoundIds.HARVEST_CC3_OFF);
                        }
                        break;
                    case "EVT_PARTICLE_RESOURCE_TC_PARTICLE_DIED":
                        headline.BumpCurrencyIcon(CurrencyType.TROOP_CURRENCY);
                        if (playSound)
                        {
                            SoundFxManager.Instance.PlaySound(SoundIds.HARVEST_TC_OFF);
                        }
                        break;
                    case "EVT_PARTICLE_RESOURCE_SC_PARTICLE_DIED":
                        headline.BumpCurrencyIcon(CurrencyType.STRONG_CURRENCY);
                        if (playSound)
                        {
                            SoundFxManager.Instance.PlaySound(SoundIds.HARVEST_SC_ON);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Both dictionaries are nulled, so HandleEvent must not be called after Dispose.
        /// </summary>
        public override void Dispose()
        {
            currTime.Clear();
            currTime = null;
            
            lastEventTime.Clear();
            lastEventTime = null;

            base.Dispose();
        }
    }

}
