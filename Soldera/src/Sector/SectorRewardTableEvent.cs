/*
 * Carries sector reward values as an IEventData: a top-ten and an others string for each of three
 * ranks, plus scout and attack time and bonus strings.
 */
using Com.NordeVo.Core.Event;
using Faction;

namespace Sector
{
	public class SectorRewardTableEvent : IEventData
	{
        public string firstRankTop10;
        public string firstRankOthers;
        public string secondRankTop10;
        public string secondRankOthers;
        public string thirdRankTop10;
        public string thirdRankOthers;
        public string scoutTime;
        public string scoutBonus;
        public string attackTime;
        public string attackBonus;
    }
}
