/*
 * Holds a list of vehicle records that protobuf-net serializes under tag 1, and renders the list
 * as bracketed multi-line text.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class UserHqData 
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="vehicles")]
		public List<UserVehicleData> vehicles;


		public UserHqData()
		{
		}

		public override string ToString()
		{
			string res = "{\n";
			// A null list prints only the outer braces, while an empty list still prints
			// "vehicles:[" and "]" with nothing between them.
			if (vehicles != null) 
			{
				res += "vehicles:[\n";
				foreach (UserVehicleData i in vehicles) {
					res += " " + i;
					res += '\n';
				}
				res += "]\n";
			}
			res += "}\n";
			return res;
		}
	}
}
