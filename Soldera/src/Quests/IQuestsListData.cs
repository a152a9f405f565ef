/*
 * Data for a quest list, as an enumerator plus a separate count.
 */
using System.Collections.Generic;

namespace Quests
{
	public interface IQuestsListData
	{
		IEnumerator<IQuestData> GetQuestsData();
		int GetQuestsDataCount();
	}
}
