/*
 * Fight outcome codes: attack or defense victory, each with a forfeit variant. Explicit values fix
 * each integer, so reordering members changes nothing.
 */
namespace SOLDERA.Map
{
  public enum FactionFightResultType
  {
    NONE = 0,
    FACTION_FIGHT_RESULT_TYPE_ATTACK_VICTORY = 1,
    FACTION_FIGHT_RESULT_TYPE_DEFENSE_VICTORY = 2,
    FACTION_FIGHT_RESULT_TYPE_ATTACK_VICTORY_FORFEIT = 3,
    FACTION_FIGHT_RESULT_TYPE_DEFENSE_VICTORY_FORFEIT = 4,
    FACTION_FIGHT_RESULT_TYPE_COCKBLOCKED = 5
  }
}
