/*
 * Maps territory ids to influence, with influence and entry counts.
 */
using System;
using System.Collections.Generic;

namespace SOLDERA.Map
{
	public interface ITerritoryRange : IDisposable
	{
		Dictionary<long, int> IdsAndInfluence { get; }

		int InfluenceCount { get; }

		int Count { get; }

	}
}
