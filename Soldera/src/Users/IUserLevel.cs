/*
 * User level: index, name, running, missing and total XP, and two XP ratios.
 */
using System;

namespace Users
{
	public interface IUserLevel : IDisposable
	{
		Int32 LevelIndex { get; }
		String LevelName { get; }
		Int32 RunningXp { get; }
		Int32 MissingXp { get; }
		Int32 TotalXp { get; }
		Single RunningXpRatio { get; }
		Single MissingXpRatio { get; }
	}
}
