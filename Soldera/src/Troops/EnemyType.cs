namespace Troops
{
	/// <summary>
	/// Enemy type
	/// </summary>
	public enum EnemyType
	{
		/// <summary>
		/// NONE is value 0 and is the default when no enemy is set.
		/// </summary>
		NONE,

		ZOMBIES,
		ZOMBIE_NEST,
		ZOMBIE_BOSS,
		USER,
		NICOLAS_CAGE
    }
}
