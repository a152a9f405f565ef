/*
 * Checks that ProtoSerializer writes the same protobuf bytes as a fresh protobuf-net
 * RuntimeTypeModel for a call query, a call response and a user backup. It also checks that
 * reading those bytes back and writing them again gives the same bytes.
 */
using System.Collections.Generic;
using System.IO;
using Com.NordeVo.Calls.Dto;
using ProtoBuf.Meta;
using Xunit;

namespace Soldera.Tests
{
	public class SerializerTests
	{
		/// <summary>
		/// ToArray returns every byte written, whatever the stream position.
		/// </summary>
		static byte[] Write(TypeModel model, object value)
		{
			MemoryStream stream = new MemoryStream();
			model.Serialize(stream, value);
			return stream.ToArray();
		}

		[Fact]
		public void CallsAndBackupGoOnTheWireAsTheRuntimeModelWritesThemAndReadBack()
		{
			CallQuery query = new CallQuery();
			query.inject = new Inject { app_version = "1.0", device_model = "pc", lang = "fr", platform = Platform.ANDROID };
			query.actions = new List<CallActionIn> { new CallActionIn { action_type = ActionType.GET_TOKEN, action_id = "a1", get_token = new CAIGetToken { udid = "device-1" } } };
			CallActionOut output = new CallActionOut { action_type = ActionType.GET_TOKEN, success = false, action_id = "a1" };
			output.error = new CallError { code = 42, message = "denied" };
			output.get_token = new CAOGetToken { install_id = "install", token = "tok" };
			CallResponse response = new CallResponse { responses = new List<CallActionOut> { output }, server_timestamp = 1700000000000L };
			UserBackup backup = new UserBackup { version = 3, last_grade_seen = 2, username = "bob", jet_lag = -2, has_init_rv_location = true };
			backup.last_known_night_attack_timestamp = 1700000000L;
			backup.defeated_boss_indices = new List<int> { 1, 4 };
			backup.cheat_data = new List<CheatData> { new CheatData { cheat_type = "speed", timestamp_last_cheat = 99L } };

			// Each value fills nested lists, an error object, enums, and negative and large
			// numbers, so all these field kinds are compared.
			foreach (object value in new object[] { query, response, backup })
			{
				ProtoSerializer serializer = new ProtoSerializer();
				byte[] expected = Write(RuntimeTypeModel.Create(), value);
				Assert.Equal(expected, Write(serializer, value));
				// The reference bytes are read, not the serializer's own, so a reading fault shows
				// up in the rewrite comparison.
				object back = serializer.Deserialize(new MemoryStream(expected), null, value.GetType());
				Assert.Equal(expected, Write(RuntimeTypeModel.Create(), back));
			}
		}
	}
}
