/*
 * A troop type together with its list of per-level data.
 */
using System;
using System.Collections.Generic;

namespace Troops
{
	public interface ITroopData
	{
		List<ITroopLevelData> Levels { get; }
		TroopType Type { get; }
	}
}
