/*
 * Faction standing codes per sector; UNKNOWN, not NONE, is zero and so the default.
 */
namespace SOLDERA.Map
{
  public enum FactionStateOnSector
  {
    UNKNOWN = 0,
    NONE = 1,
    COVETED = 2,
    IN_LEADERBOARD = 3,
    LEADER = 4
  }
}
