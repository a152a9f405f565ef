/*
 * Level data categories with fixed explicit integer values, where NONE is zero.
 */
namespace Level
{
  public enum LevelDataType
  {
    NONE = 0,
    XP = 1,
    VEHICLE_RV = 2,
    VEHICLE_TROOPS_RECRUITMENT = 3
  }
}
