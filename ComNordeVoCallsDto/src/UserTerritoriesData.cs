/*
 * Gathers territory data into ten optional protobuf-net lists. Nine hold territory record types,
 * and the tenth holds long ids under tag 10. ToString walks the lists in tag order and writes a
 * bracketed section for each non-null one, so the printout shows which lists were set, including
 * empty ones.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class UserTerritoriesData 
	{
		/// <summary>
		/// Each list maps to one repeated protobuf field, and its tag must stay fixed. A list that
		/// was never assigned or filled stays null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="owned")]
		public List<UserTerritoryOwned> owned;

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="scouting")]
		public List<UserTerritoryScouting> scouting;

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="cleaned")]
		public List<UserTerritoryCleaned> cleaned;

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="hostile")]
		public List<UserTerritoryHostile> hostile;

		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="hostile_attack_result")]
		public List<UserTerritoryHostileAttackResult> hostile_attack_result;

		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="hostile_troops_arrived")]
		public List<UserTerritoryHostileTroopsArrived> hostile_troops_arrived;

		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="hostile_troops_coming")]
		public List<UserTerritoryHostileTroopsComing> hostile_troops_coming;

		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="loading")]
		public List<UserTerritoryLoading> loading;

		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="scouted")]
		public List<UserTerritoryScouted> scouted;

		/// <summary>
		/// Holds plain long ids rather than territory records, so they print as bare numbers.
		/// </summary>
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="lost_territories_ids")]
		public List<long> lost_territories_ids;


		public UserTerritoriesData()
		{
		}

		/// <summary>
		/// The output grows with every nested record, since each element's full ToString text is
		/// concatenated.
		/// </summary>
		public override string ToString()
		{
			string res = "{\n";
			// The same pattern repeats for all ten lists: skip the list when it is null; otherwise
			// write its name and "[" on one line, one line per element prefixed by a space, and
			// then "]".
			if (owned != null) 
			{
				res += "owned:[\n";
				foreach (UserTerritoryOwned i in owned) {
					res += " " + i;
					res += '\n';
				}
				res += "]\n";
			}
			if (scouting != null) 
			{
				res += "scouting:[\n";
				foreach (UserTerritoryScouting i in scouting) {
					res += " " + i;
					res += '\n';
				}
				res += "]\n";
			}
			if (cleaned != null) 
			{
				res += "cleaned:[\n";
				foreach (UserTerritoryCleaned i in cleaned) {
					res += " " + i;
					res += '\n';
				}
				res += "]\n";
			}
			if (hostile != null) 
			{
				res += "hostile:[\n";
				foreach (UserTerritoryHostile i in hostile) {
					res += " " + i;
					res += '\n';
				}
				res += "]\n";
			}
			if (hostile_attack_result != null) 
			{
				res += "hostile_attack_result:[\n";
				foreach (UserTerritoryHostileAttackResult i in hostile_attack_result) {
					res += " " + i;
					res += '\n';
				}
				res += "]\n";
			}
			if (hostile_troops_arrived != null) 
			{
				res += "hostile_troops_arrived:[\n";
				foreach (UserTerritoryHostileTroopsArrived i in hostile_troops_arrived) {
					res += " " + i;
					res += '\n';
				}
				res += "]\n";
			}
			if (hostile_troops_coming != null) 
			{
				res += "hostile_troops_coming:[\n";
				foreach (UserTerritoryHostileTroopsComing i in hostile_troops_coming) {
					res += " " + i;
					res += '\n';
				}
				res += "]\n";
			}
			if (loading != null) 
			{
				res += "loading:[\n";
				foreach (UserTerritoryLoading i in loading) {
					res += " " + i;
					res += '\n';
				}
				res += "]\n";
			}
			if (scouted != null) 
			{
				res += "scouted:[\n";
				foreach (UserTerritoryScouted i in scouted) {
					res += " " + i;
					res += '\n';
				}
				res += "]\n";
			}
			if (lost_territories_ids != null) 
			{
				res += "lost_territories_ids:[\n";
				// For ids [12, 40] this adds " 12" and " 40", each on its own line.
				foreach (long i in lost_territories_ids) {
					res += " " + i;
					res += '\n';
				}
				res += "]\n";
			}
			// The closing brace is written even when every list was null, which gives only "{" and
			// "}".
			res += "}\n";
			return res;
		}
	}
}
