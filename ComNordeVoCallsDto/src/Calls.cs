/*
 * Defines protobuf-net message classes for calls, each a bag of public fields whose ProtoMember
 * tag numbers, not their C# names, fix where each value sits on the wire. protobuf-net builds
 * instances through the public parameterless constructors and fills fields by tag, so changing a
 * tag number breaks agreement with existing payloads, while renaming a C# field does not. Some
 * messages embed others: CAISyncInventory carries CAISetTroopLevel, CAISetBuildingLevel and
 * CAISetRVLevel as nested messages, and several classes hold lists of types defined elsewhere.
 * Every ToString override renders the same brace-wrapped, one-field-per-line text, reaching into
 * nested objects and list elements through their own ToString.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	/// <summary>
	/// Request holding a list of nests; when no nests arrive on the wire the list can stay null,
	/// and ToString then prints only the two brace lines.
	/// </summary>
	[ProtoContract]
	public  class CAIGetZombieNestsAttacks
	{
		public CAIGetZombieNestsAttacks()
		{
		}
		/// <summary>
		/// Not required, so an empty list adds nothing to the payload; tag 1 must stay fixed for
		/// senders and readers to agree.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name = @"nests")]
		public List<ZombieNestIn> nests = null;
		/// <summary>
		/// Builds the text by repeated appends: an opening brace line, then the list block only
		/// when nests is non-null, then a closing brace line.
		/// </summary>
		public override string ToString() {
			// The literal is verbatim, so the line break inside it becomes part of the output
			// text.
			string output = @"{
";
			if(nests != null) { 
				output += @"nests:[
";
				// Each element prints through its own ToString, so every element must be non-null;
				// an empty list still prints the nests:[ and ] lines with nothing between them.
				foreach (ZombieNestIn e in nests) {
				output += " "+e.ToString();
				output += @"
";
				}
				output += @"]
";
			}
			output += @"}
";
			return output;
		}
	}


	/// <summary>
	/// Single-field request; for from_time 5, ToString returns an opening brace line, a from_time:
	/// 5 line and a closing brace line.
	/// </summary>
	[ProtoContract]
	public  class CAIGetZombieNightAttacks
	{
		public CAIGetZombieNightAttacks()
		{
		}
		/// <summary>
		/// IsRequired makes protobuf-net write the field even when it holds 0, so the payload
		/// always carries it.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"from_time")]
		public long from_time = default(long);
		public override string ToString() {
			string output = @"{
";
			output += "from_time:";
			output += " "+from_time;
			output += @"
";
			output += @"}
";
			return output;
		}
	}


	/// <summary>
	/// Has no fields, so it serializes to an empty payload and its ToString is just the two brace
	/// lines.
	/// </summary>
	[ProtoContract]
	public  class CAIInitGame
	{
		public CAIInitGame()
		{
		}
		public override string ToString() {
			string output = @"{
";
			output += @"}
";
			return output;
		}
	}


	[ProtoContract]
	public  class CAIInitRvLocation
	{
		public CAIInitRvLocation()
		{
		}
		[ProtoMember(1, IsRequired = true, Name = @"territory_id")]
		public long territory_id = default(long);
		public override string ToString() {
			string output = @"{
";
			output += "territory_id:";
			output += " "+territory_id;
			output += @"
";
			output += @"}
";
			return output;
		}
	}


	/// <summary>
	/// socialId is a nested message at tag 1.
	/// </summary>
	[ProtoContract]
	public  class CAILinkSocialId
	{
		public CAILinkSocialId()
		{
		}
		[ProtoMember(1, IsRequired = true, Name = @"socialId")]
		public SocialId socialId = null;
		public override string ToString() {
			string output = @"{
";
			output += "socialId:";
			// String concatenation calls the nested object's ToString, or adds nothing when
			// socialId is null, so a null value prints as the label followed by a single space.
			output += " "+socialId;
			output += @"
";
			output += @"}
";
			return output;
		}
	}


	[ProtoContract]
	public  class CAIPlayerSendFactionCandidature
	{
		public CAIPlayerSendFactionCandidature()
		{
		}
		[ProtoMember(1, IsRequired = true, Name = @"faction_tag")]
		public string faction_tag = default(string);
		public override string ToString() {
			string output = @"{
";
			output += "faction_tag:";
			output += " "+faction_tag;
			output += @"
";
			output += @"}
";
			return output;
		}
	}


	/// <summary>
	/// Only message is required; protobuf-net can leave out target_backup_id and target_sector_id
	/// when they hold their defaults of null and 0.
	/// </summary>
	[ProtoContract]
	public  class CAIPutFactionMessage
	{
		public CAIPutFactionMessage()
		{
		}
		[ProtoMember(1, IsRequired = true, Name = @"message")]
		public string message = default(string);
		[ProtoMember(2, IsRequired = false, Name = @"target_backup_id")]
		public string target_backup_id = default(string);
		[ProtoMember(3, IsRequired = false, Name = @"target_sector_id")]
		public long target_sector_id = default(long);
		public override string ToString() {
			string output = @"{
";
			output += "message:";
			output += " "+message;
			output += @"
";
			// ToString prints every field whether or not it was set, so an unset backup id shows
			// as an empty value after its label.
			output += "target_backup_id:";
			output += " "+target_backup_id;
			output += @"
";
			output += "target_sector_id:";
			output += " "+target_sector_id;
			output += @"
";
			output += @"}
";
			return output;
		}
	}


	/// <summary>
	/// Uses the same first three tags and names as CAIPutFactionMessage, plus chat_id at tag 4.
	/// </summary>
	[ProtoContract]
	public  class CAIPutLocalChatMessage
	{
		public CAIPutLocalChatMessage()
		{
		}
		[ProtoMember(1, IsRequired = true, Name = @"message")]
		public string message = default(string);
		[ProtoMember(2, IsRequired = false, Name = @"target_backup_id")]
		public string target_backup_id = default(string);
		[ProtoMember(3, IsRequired = false, Name = @"target_sector_id")]
		public long target_sector_id = default(long);
		[ProtoMember(4, IsRequired = false, Name = @"chat_id")]
		public long chat_id = default(long);
		public override string ToString() {
			string output = @"{
";
			output += "message:";
			output += " "+message;
			output += @"
";
			output += "target_backup_id:";
			output += " "+target_backup_id;
			output += @"
";
			output += "target_sector_id:";
			output += " "+target_sector_id;
			output += @"
";
			output += "chat_id:";
			output += " "+chat_id;
			output += @"
";
			output += @"}
";
			return output;
		}
	}


	[ProtoContract]
	public  class CAIQuitFaction
	{
		public CAIQuitFaction()
		{
		}
		[ProtoMember(1, IsRequired = true, Name = @"delete_faction")]
		public bool delete_faction = default(bool);
		public override string ToString() {
			string output = @"{
";
			output += "delete_faction:";
			// A bool concatenates as True or False.
			output += " "+delete_faction;
			output += @"
";
			output += @"}
";
			return output;
		}
	}


	/// <summary>
	/// chat_id uses tag 4, as in CAIPutLocalChatMessage; tags 2 and 3 are unused in this class.
	/// </summary>
	[ProtoContract]
	public  class CAIReportLocalChatMessage
	{
		public CAIReportLocalChatMessage()
		{
		}
		[ProtoMember(1, IsRequired = true, Name = @"uuid")]
		public long uuid = default(long);
		[ProtoMember(4, IsRequired = false, Name = @"chat_id")]
		public long chat_id = default(long);
		public override string ToString() {
			string output = @"{
";
			output += "uuid:";
			output += " "+uuid;
			output += @"
";
			output += "chat_id:";
			output += " "+chat_id;
			output += @"
";
			output += @"}
";
			return output;
		}
	}


	/// <summary>
	/// Both fields are optional; ToString always prints input, but prints the player_sectors block
	/// only when that list is non-null.
	/// </summary>
	[ProtoContract]
	public  class CAISearchFactions
	{
		public CAISearchFactions()
		{
		}
		[ProtoMember(1, IsRequired = false, Name = @"input")]
		public string input = default(string);
		[ProtoMember(2, IsRequired = false, Name = @"player_sectors")]
		public List<long> player_sectors = null;
		public override string ToString() {
			string output = @"{
";
			output += "input:";
			output += " "+input;
			output += @"
";
			if(player_sectors != null) { 
				output += @"player_sectors:[
";
				// Elements are long values, so no null check is needed before calling ToString on
				// them.
				foreach (long e in player_sectors) {
				output += " "+e.ToString();
				output += @"
";
				}
				output += @"]
";
			}
			output += @"}
";
			return output;
		}
	}


	[ProtoContract]
	public  class CAISendAnalytics
	{
		public CAISendAnalytics()
		{
		}
		/// <summary>
		/// Same list layout as the nests request: one optional repeated field at tag 1, omitted
		/// from ToString when null.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name = @"events")]
		public List<AnalyticsEvent> events = null;
		public override string ToString() {
			string output = @"{
";
			if(events != null) { 
				output += @"events:[
";
				foreach (AnalyticsEvent e in events) {
				output += " "+e.ToString();
				output += @"
";
				}
				output += @"]
";
			}
			output += @"}
";
			return output;
		}
	}


	/// <summary>
	/// All three fields are required, so protobuf-net writes each value even when it equals its
	/// default; fuel_amount is an int while most other numeric fields here are long.
	/// </summary>
	[ProtoContract]
	public  class CAISendSingleRewardMessage
	{
		public CAISendSingleRewardMessage()
		{
		}
		[ProtoMember(1, IsRequired = true, Name = @"user_id")]
		public string user_id = default(string);
		[ProtoMember(2, IsRequired = true, Name = @"fuel_amount")]
		public int fuel_amount = default(int);
		[ProtoMember(3, IsRequired = true, Name = @"inject_message")]
		public string inject_message = default(string);
		public override string ToString() {
			string output = @"{
";
			output += "user_id:";
			output += " "+user_id;
			output += @"
";
			output += "fuel_amount:";
			output += " "+fuel_amount;
			output += @"
";
			output += "inject_message:";
			output += " "+inject_message;
			output += @"
";
			output += @"}
";
			return output;
		}
	}


	[ProtoContract]
	public  class CAISetBackup
	{
		public CAISetBackup()
		{
		}
		/// <summary>
		/// The whole backup travels as one required nested message at tag 1.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"backup")]
		public UserBackup backup = null;
		public override string ToString() {
			string output = @"{
";
			output += "backup:";
			output += " "+backup;
			output += @"
";
			output += @"}
";
			return output;
		}
	}


	/// <summary>
	/// Two independent optional lists; each prints as its own block in declaration order and is
	/// omitted when null.
	/// </summary>
	[ProtoContract]
	public  class CAISetBuildingLevel
	{
		public CAISetBuildingLevel()
		{
		}
		[ProtoMember(1, IsRequired = false, Name = @"buildings")]
		public List<UserBuildingLevel> buildings = null;
		[ProtoMember(2, IsRequired = false, Name = @"troops")]
		public List<UserTroopArmy> troops = null;
		public override string ToString() {
			string output = @"{
";
			if(buildings != null) { 
				output += @"buildings:[
";
				foreach (UserBuildingLevel e in buildings) {
				output += " "+e.ToString();
				output += @"
";
				}
				output += @"]
";
			}
			if(troops != null) { 
				output += @"troops:[
";
				foreach (UserTroopArmy e in troops) {
				output += " "+e.ToString();
				output += @"
";
				}
				output += @"]
";
			}
			output += @"}
";
			return output;
		}
	}


	[ProtoContract]
	public  class CAISetFactionMemberRole
	{
		public CAISetFactionMemberRole()
		{
		}
		[ProtoMember(1, IsRequired = true, Name = @"user_id")]
		public string user_id = default(string);
		[ProtoMember(2, IsRequired = true, Name = @"new_role")]
		public Role new_role = default(Role);
		public override string ToString() {
			string output = @"{
";
			output += "user_id:";
			output += " "+user_id;
			output += @"
";
			output += "new_role:";
			// new_role prints through its own ToString via concatenation.
			output += " "+new_role;
			output += @"
";
			output += @"}
";
			return output;
		}
	}


	/// <summary>
	/// Holds the same kinds of values as CAISetRVLevel but under different tags: here the timestamp
	/// is tag 1 and the two level indexes are tags 2 and 3, so neither class can be read as the
	/// other.
	/// </summary>
	[ProtoContract]
	public  class CAISetFactionVehicle
	{
		public CAISetFactionVehicle()
		{
		}
		[ProtoMember(1, IsRequired = true, Name = @"delayed_timestamp")]
		public long delayed_timestamp = default(long);
		[ProtoMember(2, IsRequired = true, Name = @"current_level_index")]
		public int current_level_index = default(int);
		[ProtoMember(3, IsRequired = true, Name = @"delayed_level_index")]
		public int delayed_level_index = default(int);
		public override string ToString() {
			string output = @"{
";
			output += "delayed_timestamp:";
			output += " "+delayed_timestamp;
			output += @"
";
			output += "current_level_index:";
			output += " "+current_level_index;
			output += @"
";
			output += "delayed_level_index:";
			output += " "+delayed_level_index;
			output += @"
";
			output += @"}
";
			return output;
		}
	}


	[ProtoContract]
	public  class CAISetLinearTutoComplete
	{
		public CAISetLinearTutoComplete()
		{
		}
		public override string ToString() {
			string output = @"{
";
			output += @"}
";
			return output;
		}
	}


	/// <summary>
	/// Level indexes sit at tags 1 and 2 and delayed_time at tag 3; this class is also embedded as
	/// the rv field of CAISyncInventory.
	/// </summary>
	[ProtoContract]
	public  class CAISetRVLevel
	{
		public CAISetRVLevel()
		{
		}
		[ProtoMember(1, IsRequired = true, Name = @"current_level_index")]
		public int current_level_index = default(int);
		[ProtoMember(2, IsRequired = true, Name = @"delayed_level_index")]
		public int delayed_level_index = default(int);
		[ProtoMember(3, IsRequired = true, Name = @"delayed_time")]
		public long delayed_time = default(long);
		public override string ToString() {
			string output = @"{
";
			output += "current_level_index:";
			output += " "+current_level_index;
			output += @"
";
			output += "delayed_level_index:";
			output += " "+delayed_level_index;
			output += @"
";
			output += "delayed_time:";
			output += " "+delayed_time;
			output += @"
";
			output += @"}
";
			return output;
		}
	}


	[ProtoContract]
	public  class CAISetTroopArmy
	{
		public CAISetTroopArmy()
		{
		}
		[ProtoMember(1, IsRequired = true, Name = @"territory_id")]
		public long territory_id = default(long);
		/// <summary>
		/// troop_army is a required nested message; a null value prints as an empty value after its
		/// label.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"troop_army")]
		public TroopArmy troop_army = null;
		public override string ToString() {
			string output = @"{
";
			output += "territory_id:";
			output += " "+territory_id;
			output += @"
";
			output += "troop_army:";
			output += " "+troop_army;
			output += @"
";
			output += @"}
";
			return output;
		}
	}


	[ProtoContract]
	public  class CAISetTroopArmyOnSector
	{
		public CAISetTroopArmyOnSector()
		{
		}
		[ProtoMember(1, IsRequired = false, Name = @"troop_armies_on_sectors")]
		public List<UserTroopArmyOnSector> troop_armies_on_sectors = null;
		public override string ToString() {
			string output = @"{
";
			if(troop_armies_on_sectors != null) { 
				output += @"troop_armies_on_sectors:[
";
				foreach (UserTroopArmyOnSector e in troop_armies_on_sectors) {
				output += " "+e.ToString();
				output += @"
";
				}
				output += @"]
";
			}
			output += @"}
";
			return output;
		}
	}


	/// <summary>
	/// Also embedded in CAISyncInventory as troops_levels, where the nested message has its own tag
	/// 1 for the list.
	/// </summary>
	[ProtoContract]
	public  class CAISetTroopLevel
	{
		public CAISetTroopLevel()
		{
		}
		[ProtoMember(1, IsRequired = false, Name = @"troops")]
		public List<UserTroopLevel> troops = null;
		public override string ToString() {
			string output = @"{
";
			if(troops != null) { 
				output += @"troops:[
";
				foreach (UserTroopLevel e in troops) {
				output += " "+e.ToString();
				output += @"
";
				}
				output += @"]
";
			}
			output += @"}
";
			return output;
		}
	}


	/// <summary>
	/// username is required and email optional; ToString prints both, with an unset email showing
	/// as an empty value after its label.
	/// </summary>
	[ProtoContract]
	public  class CAISetUsername
	{
		public CAISetUsername()
		{
		}
		[ProtoMember(1, IsRequired = true, Name = @"username")]
		public string username = default(string);
		[ProtoMember(2, IsRequired = false, Name = @"email")]
		public string email = default(string);
		public override string ToString() {
			string output = @"{
";
			output += "username:";
			output += " "+username;
			output += @"
";
			output += "email:";
			output += " "+email;
			output += @"
";
			output += @"}
";
			return output;
		}
	}


	[ProtoContract]
	public  class CAISetXPLevel
	{
		public CAISetXPLevel()
		{
		}
		[ProtoMember(1, IsRequired = true, Name = @"level_index")]
		public int level_index = default(int);
		public override string ToString() {
			string output = @"{
";
			output += "level_index:";
			output += " "+level_index;
			output += @"
";
			output += @"}
";
			return output;
		}
	}


	/// <summary>
	/// territory_id and the nested enemy are both required and are written under tags 1 and 2.
	/// </summary>
	[ProtoContract]
	public  class CAIStartEnemyTimer
	{
		public CAIStartEnemyTimer()
		{
		}
		[ProtoMember(1, IsRequired = true, Name = @"territory_id")]
		public long territory_id = default(long);
		[ProtoMember(2, IsRequired = true, Name = @"enemy")]
		public Enemy enemy = null;
		public override string ToString() {
			string output = @"{
";
			output += "territory_id:";
			output += " "+territory_id;
			output += @"
";
			output += "enemy:";
			output += " "+enemy;
			output += @"
";
			output += @"}
";
			return output;
		}
	}


	/// <summary>
	/// Both fields are required, so the tag and the sector id are written even at their defaults.
	/// </summary>
	[ProtoContract]
	public  class CAIStartFactionSectorWar
	{
		public CAIStartFactionSectorWar()
		{
		}
		[ProtoMember(1, IsRequired = true, Name = @"attacked_faction_tag")]
		public string attacked_faction_tag = default(string);
		[ProtoMember(2, IsRequired = true, Name = @"sector_id")]
		public long sector_id = default(long);
		public override string ToString() {
			string output = @"{
";
			output += "attacked_faction_tag:";
			output += " "+attacked_faction_tag;
			output += @"
";
			output += "sector_id:";
			output += " "+sector_id;
			output += @"
";
			output += @"}
";
			return output;
		}
	}


	/// <summary>
	/// Bundles three of the messages above under one sync_id; each part is optional and is encoded
	/// as a nested message under its own tag, so any subset can be sent.
	/// </summary>
	[ProtoContract]
	public  class CAISyncInventory
	{
		public CAISyncInventory()
		{
		}
		[ProtoMember(1, IsRequired = true, Name = @"sync_id")]
		public string sync_id = default(string);
		[ProtoMember(2, IsRequired = false, Name = @"troops_levels")]
		public CAISetTroopLevel troops_levels = null;
		[ProtoMember(3, IsRequired = false, Name = @"territories")]
		public CAISetBuildingLevel territories = null;
		[ProtoMember(4, IsRequired = false, Name = @"rv")]
		public CAISetRVLevel rv = null;
		/// <summary>
		/// Nested messages print their whole multi-line text after the label, so their braces and
		/// lines appear inline; a missing part leaves the label, a space and a line break.
		/// </summary>
		public override string ToString() {
			string output = @"{
";
			output += "sync_id:";
			output += " "+sync_id;
			output += @"
";
			output += "troops_levels:";
			output += " "+troops_levels;
			output += @"
";
			output += "territories:";
			output += " "+territories;
			output += @"
";
			output += "rv:";
			output += " "+rv;
			output += @"
";
			output += @"}
";
			return output;
		}
	}


	/// <summary>
	/// Five independent optional string lists; nothing here checks that they have equal lengths or
	/// that their entries correspond.
	/// </summary>
	[ProtoContract]
	public  class CAIVerifyIap
	{
		public CAIVerifyIap()
		{
		}
		[ProtoMember(1, IsRequired = false, Name = @"order_ids")]
		public List<string> order_ids = null;
		[ProtoMember(2, IsRequired = false, Name = @"signatures")]
		public List<string> signatures = null;
		[ProtoMember(3, IsRequired = false, Name = @"tokens")]
		public List<string> tokens = null;
		[ProtoMember(4, IsRequired = false, Name = @"payloads")]
		public List<string> payloads = null;
		[ProtoMember(5, IsRequired = false, Name = @"datas")]
		public List<string> datas = null;
		/// <summary>
		/// Each list gets its own block only when non-null, in declaration order; every element
		/// must be non-null, because ToString is called on it.
		/// </summary>
		public override string ToString() {
			string output = @"{
";
			if(order_ids != null) { 
				output += @"order_ids:[
";
				foreach (string e in order_ids) {
				output += " "+e.ToString();
				output += @"
";
				}
				output += @"]
";
			}
			if(signatures != null) { 
				output += @"signatures:[
";
				foreach (string e in signatures) {
				output += " "+e.ToString();
				output += @"
";
				}
				output += @"]
";
			}
			if(tokens != null) { 
				output += @"tokens:[
";
				foreach (string e in tokens) {
				output += " "+e.ToString();
				output += @"
";
				}
				output += @"]
";
			}
			if(payloads != null) { 
				output += @"payloads:[
";
				foreach (string e in payloads) {
				output += " "+e.ToString();
				output += @"
";
				}
				output += @"]
";
			}
			if(datas != null) { 
				output += @"datas:[
";
				foreach (string e in datas) {
				output += " "+e.ToString();
				output += @"
";
				}
				output += @"]
";
			}
			output += @"}
";
			return output;
		}
	}
}
