/*
 * Carries shop state as a protobuf-net message: a required wallet, two optional receipt lists of
 * different types under tags 2 and 7, three long values and a purchase flag. ToString prints the
 * members in tag order, expands each non-null receipt list into a bracketed section, and inlines
 * the wallet's own text.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class UserShopData 
	{
		/// <summary>
		/// Marked required although it is a reference. It prints as empty when null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="wallet")]
		public Wallet wallet;

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="receipts_to_verify")]
		public List<IapReceipt> receipts_to_verify;

		/// <summary>
		/// The long members are optional, so 0 is not written and reads back as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="starter_pack_pass_end_timestamp_utc")]
		public long starter_pack_pass_end_timestamp_utc;

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="starter_pack_end_timestamp_utc")]
		public long starter_pack_end_timestamp_utc;

		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="did_buy_starter_pack")]
		public bool did_buy_starter_pack;

		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="last_starterpack_view_apparition")]
		public long last_starterpack_view_apparition;

		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="shop_receipts_to_verify")]
		public List<IapShopReceipt> shop_receipts_to_verify;


		public UserShopData()
		{
		}

		public override string ToString()
		{
			string res = "{\n";
			res += "wallet:" + " " + wallet;
			res += '\n';
			// Receipt entries print through their own ToString. Null lists are skipped rather than
			// printed empty.
			if (receipts_to_verify != null) 
			{
				res += "receipts_to_verify:[\n";
				foreach (IapReceipt i in receipts_to_verify) {
					res += " " + i;
					res += '\n';
				}
				res += "]\n";
			}
			res += "starter_pack_pass_end_timestamp_utc:" + " " + starter_pack_pass_end_timestamp_utc;
			res += '\n';
			res += "starter_pack_end_timestamp_utc:" + " " + starter_pack_end_timestamp_utc;
			res += '\n';
			res += "did_buy_starter_pack:" + " " + did_buy_starter_pack;
			res += '\n';
			res += "last_starterpack_view_apparition:" + " " + last_starterpack_view_apparition;
			res += '\n';
			// This tag 7 list prints last, after the scalar fields, following its tag position
			// rather than sitting next to the other receipt list.
			if (shop_receipts_to_verify != null) 
			{
				res += "shop_receipts_to_verify:[\n";
				foreach (IapShopReceipt i in shop_receipts_to_verify) {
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
