/*
 * A quests manager type that adds no members to IQuestsProvider.
 */
namespace Quests
{
    public interface IQuestsLogicManager : IQuestsProvider
    {
    }
}
