/*
 * Holds per-hint "has seen" flags keyed by hint id, and converts them to and from the DTO's list
 * of id/value pairs.
 */
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;


namespace Users
{
    public class UserDataContextualHints
    {
        private Dictionary<string, bool> hasSeenFlags = new Dictionary<string, bool>();

        public UserDataContextualHints ()
        {
        }

        public static UserDataContextualHints FromDto(UserContextualHintsData dto)
        {
            if (dto == null)
            {
                return null;
            }

            // A DTO without a has_seen list yields null, the same as a null DTO, so callers get no
            // instance in either case.
            if (dto.has_seen == null)
            {
                return null;
            }

            UserDataContextualHints instance = new UserDataContextualHints();

            for (int i = 0; i < dto.has_seen.Count; i++)
            {
                string id = dto.has_seen[i].id;
                // If an id repeats in the DTO, the first value is kept and later ones are ignored.
                if(instance.hasSeenFlags.ContainsKey(id) == false)
                {
                    instance.hasSeenFlags.Add(id, dto.has_seen[i].val);
                }
                
            }
            return instance;
        }

        public UserContextualHintsData ToDto()
        {
            UserContextualHintsData instance = new UserContextualHintsData();

            List<HasSeenData> l = new List<HasSeenData>();

            foreach (KeyValuePair<string, bool> item in this.hasSeenFlags)
            {
                HasSeenData seenData = new HasSeenData();
                seenData.id = item.Key;
                seenData.val = item.Value;
                l.Add(seenData);
            }

            instance.has_seen = l;
            return instance;
        }

        /// <summary>
        /// Returns the live dictionary, so callers update flags by writing into it directly. ToDto
        /// always emits a list, which is empty when no flag is set.
        /// </summary>
        public Dictionary<string, bool> HasSeenFlags
        {
            get { return this.hasSeenFlags; }
        }
    }
}
