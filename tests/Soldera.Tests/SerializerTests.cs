using System.Collections.Generic;
using System.IO;
using Com.NordeVo.Calls.Dto;
using ProtoBuf.Meta;
using Xunit;

namespace Soldera.Tests
{
	public class SerializerTests
	{
		static byte[] Write(TypeModel model, object value)
		{
			MemoryStream stream = new MemoryStream();
			model.Serialize(stream, value);
			return stream.ToArray();
		}

		static T RoundTrip<T>(T value)
		{
			ProtoSerializer serializer = new ProtoSerializer();
			return (T)serializer.Deserialize(new MemoryStream(Write(serializer, value)), null, typeof(T));
		}

		[Fact]
		public void CallQueryWithGetTokenActionRoundTrips()
		{
			CallQuery query = new CallQuery();
			query.inject = new Inject { app_version = "1.0", device_model = "pc", lang = "fr", platform = Platform.ANDROID };
			query.actions = new List<CallActionIn> { new CallActionIn { action_type = ActionType.GET_TOKEN, action_id = "a1", get_token = new CAIGetToken { udid = "device-1" } } };

			CallQuery back = RoundTrip(query);

			Assert.Equal(Platform.ANDROID, back.inject.platform);
			Assert.Equal(ActionType.GET_TOKEN, back.actions[0].action_type);
			Assert.Equal("a1", back.actions[0].action_id);
			Assert.Equal("device-1", back.actions[0].get_token.udid);
		}

		[Fact]
		public void CallResponseWithPayloadAndErrorRoundTrips()
		{
			CallActionOut output = new CallActionOut { action_type = ActionType.GET_TOKEN, success = false, action_id = "a1" };
			output.error = new CallError { code = 42, message = "denied" };
			output.get_token = new CAOGetToken { install_id = "install", token = "tok" };
			CallResponse response = new CallResponse { responses = new List<CallActionOut> { output }, server_timestamp = 1700000000000L };

			CallResponse back = RoundTrip(response);

			CallActionOut got = back.responses[0];
			Assert.Equal(1700000000000L, back.server_timestamp);
			Assert.Equal(ActionType.GET_TOKEN, got.action_type);
			Assert.False(got.success);
			Assert.Equal(42, got.error.code);
			Assert.Equal("denied", got.error.message);
			Assert.Equal("tok", got.get_token.token);
		}

		[Fact]
		public void EnumFieldGoesOnTheWireAsTheRuntimeModelWritesIt()
		{
			CallActionIn action = new CallActionIn { action_type = ActionType.GET_TOKEN, action_id = "a1" };

			byte[] bytes = Write(new ProtoSerializer(), action);

			Assert.Equal(Write(RuntimeTypeModel.Create(), action), bytes);
			Assert.Equal(new byte[] { 0x08, 0x01 }, new[] { bytes[0], bytes[1] });
		}

		[Fact]
		public void UserBackupWrittenByTheSerializerReadsBack()
		{
			UserBackup backup = new UserBackup { version = 3, last_grade_seen = 2, username = "bob", jet_lag = -2, has_init_rv_location = true };
			backup.last_known_night_attack_timestamp = 1700000000L;
			backup.defeated_boss_indices = new List<int> { 1, 4 };
			backup.cheat_data = new List<CheatData> { new CheatData { cheat_type = "speed", timestamp_last_cheat = 99L } };

			UserBackup back = RoundTrip(backup);

			Assert.Equal(3, back.version);
			Assert.Equal(2, back.last_grade_seen);
			Assert.Equal("bob", back.username);
			Assert.Equal(-2, back.jet_lag);
			Assert.True(back.has_init_rv_location);
			Assert.Equal(1700000000L, back.last_known_night_attack_timestamp);
			Assert.Equal(new List<int> { 1, 4 }, back.defeated_boss_indices);
			Assert.Equal("speed", back.cheat_data[0].cheat_type);
			Assert.Equal(99L, back.cheat_data[0].timestamp_last_cheat);
		}
	}
}
