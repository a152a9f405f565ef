/*
 * Fight animation contract with three InitFight overloads (a territory, a territory with a task,
 * or allies against an enemy army and zombie boss), plus StartFight for a given fight and
 * SkipFight.
 */
using System.Collections.Generic;
using UnityEngine;

using SOLDERA.Map;
using Troops;
using Fight;

/// <summary>
/// IFight animation interface.
/// </summary>
public interface IFightAnimation
{
	void InitFight(ITerritory fightTerritory);

	void InitFight(ITerritory fightTerritory, ITaskInstant task);

	void InitFight(List<ITroopUnit> allies, ITroopArmy enemies, IZombieBossData zombieBoss);

	bool PreventSkipButton
	{
		get;
		set;
	}

	void StartFight(IFight fight);

	void SkipFight();
}
