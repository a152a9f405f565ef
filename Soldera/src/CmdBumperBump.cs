/*
 * Plays a bubble-notification sound for bump events. The sound plays only when the event asks for
 * it and at least SOUND_TIME seconds have passed since the last sound played.
 */
using UnityEngine;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Sound;

public class CmdBumperBump : BasicController
{
    private float currTime;
    private float lastEventTime;

    private readonly float SOUND_TIME = 0.1f;

    private BumpEvent bumpEvt;

    public override void HandleEvent(string eventType, IEventData data)
    {        
        //Catching event
        
        //In movement data
        bool checkMove = true;

        bumpEvt = data as BumpEvent;

        if (bumpEvt == null)
        {
            return;
        }

        // Adding each gap between events keeps currTime equal to the time since the last sound.
        // For example, gaps of 0.04 and 0.08 sum to 0.12, which reaches 0.1 and plays.
        currTime += Time.time - lastEventTime;
        
        bool firstCheck = currTime >= SOUND_TIME && checkMove == bumpEvt.PlaySound;

        if (firstCheck)
        {
            SoundFxManager.Instance.PlaySound(SoundIds.ANIM_BUBBLE_NOTIFICATION);
            currTime = 0;
        }


        lastEventTime = Time.time;

    }

    public override void Dispose()
    {
        base.Dispose();
    }
}
