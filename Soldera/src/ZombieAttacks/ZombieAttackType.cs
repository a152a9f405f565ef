/*
 * Attack kinds, either nest or wave; NONE is zero, so it is the default value.
 */
namespace ZombieAttacks
{
	public enum ZombieAttackType
	{
		NONE,

		NEST,
		WAVE
    }
}
