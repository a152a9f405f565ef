/*
 * Returns a territory's id as text, or an empty string when no territory is given.
 */
using SOLDERA.Map;

namespace Activities
{
    public static class ActivityUtility
    {
        public static string GetUniqueId(ITerritory territory)
        {
            string result = string.Empty;

            if (territory != null)
            {
                result = territory.TerritoryId.ToString();
            }

            return result;
        }
    }
}
