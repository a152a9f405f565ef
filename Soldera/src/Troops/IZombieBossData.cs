/*
 * Boss fighter data: index, name, speech text, messages fetched by an integer index, influence
 * points, and sprite strings for the alive, killed and portrait views.
 */
using System;

using Com.NordeVo.Core.Event;
using Fight;

namespace Troops
{
	public interface IZombieBossData : IDisposable, IFighter, IFighterFavorites, IFighterId
	{
		Int32 InfluencePoints{ get; }

		String BossName { get; }
		String BossSpeaking { get; }
		String GetLadyMessage (Int32 index);
		Int32 BossIndex { get; }

		String BossSpriteFullBodyAlive { get; }
		String BossSpriteFullBodyKilled { get; }
		String BossSpritePortrait { get; }
	}
}
