/*
 * Warning, zombie attack and boss attack animation modes; WARNING is zero, so it is the default
 * value.
 */
namespace ZombieAttacks
{
	public enum WarningAnimationMode
	{
		WARNING,
		ZOMBIE_ATTACK,
		BOSS_ATTACK
	}
}
