/*
 * Event data carrying a world position; it also names the volume-change event.
 */
using Com.NordeVo.Core.Event;
using UnityEngine;

namespace SOLDERA.Sound {
	public class SoundEvent: IEventData {
		public static readonly string EVT_SOUND_VOLUME_CHANGED = "EVT_SOUND_VOLUME_CHANGED";

		public Vector3 Position;
		
		public SoundEvent ()
		{
		}
	}
}
