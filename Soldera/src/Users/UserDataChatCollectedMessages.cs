/*
 * Converts a player's collected chat message ids between the DTO form and a client-side form.
 * Messages outside any faction stay a flat list, and per-faction messages become a dictionary
 * keyed by faction tag. FromDto and ToDto pass the same List<long> objects across rather than
 * copying them.
 */
using System;
using Com.NordeVo.Calls.Dto;
using SOLDERA.Map.Utils;
using System.Collections.Generic;

namespace Users
{
    public class UserDataChatCollectedMessages
    {
        public List<long> OutOfFactionMessages;
        public Dictionary<string, List<long>> FactionMessages;

        public UserDataChatCollectedMessages ()
        {
        }

        public static UserDataChatCollectedMessages FromDto(UserChatCollectedData dto)
        {
            if (dto == null) {
                return null;
            }
            UserDataChatCollectedMessages ret = new UserDataChatCollectedMessages ();
            ret.OutOfFactionMessages = dto.out_of_faction_messages;
            // A missing or empty faction list leaves FactionMessages null rather than an empty
            // dictionary.
            int n = dto.faction_messages==null ? 0 : dto.faction_messages.Count;
            if (n>0){
                ret.FactionMessages=new Dictionary<string, List<long>>();
                for(int i=0;i<n;++i){
                    UserFactionChatCollectedMessages fm = dto.faction_messages[i];
                    ret.FactionMessages.Add(fm.faction_tag, fm.messages);
                }
            }
            return ret;
        }

        public UserChatCollectedData ToDto()
        {
            UserChatCollectedData ret = new UserChatCollectedData ();
            ret.out_of_faction_messages = OutOfFactionMessages;
            if (FactionMessages != null) {
                // The callback has no parameter for the target DTO, so the DTO is parked in _ret
                // for the duration of the Loop.forEach call and cleared afterwards.
                _ret=ret;
                Loop.forEach(FactionMessages,_factionMessagesToDto);
                _ret=null;
            }
            return ret;
        }
        private UserChatCollectedData _ret;
        private void _factionMessagesToDto(KeyValuePair<string, List<long>> kvp){
            // Factions with a null or empty message list are not written, so faction_messages
            // stays null when no faction has any ids.
            if (kvp.Value == null || kvp.Value.Count<1) {
                return;
            }
            if(_ret.faction_messages==null){
                _ret.faction_messages=new List<UserFactionChatCollectedMessages>();
            }
            UserFactionChatCollectedMessages fm = new UserFactionChatCollectedMessages ();
            _ret.faction_messages.Add (fm);
            fm.faction_tag = kvp.Key;
            fm.messages = kvp.Value;
        }
    }
}
