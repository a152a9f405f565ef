/*
 * Task kinds with explicit values, where NONE is zero.
 */
namespace SOLDERA.Map
{
  public enum TaskType
  {
    NONE = 0,
    ZOMBIE_ATTACK = 1,
    DANGEROUS_SPOT = 2
  }
}
