using System.IO;

using Com.NordeVo.Calls.Dto;

namespace Com.NordeVo.Protobuf
{
	/// <summary>
	/// Reads and writes the protobuf DTOs (server calls, DB tables, local files) through the
	/// precompiled ProtoSerializer model.
	/// </summary>
	public static class ProtoLoader
	{
		private static readonly ProtoSerializer _model = new ProtoSerializer();

		public static byte[] serializeProtoObject(object obj)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				_model.Serialize(stream, obj);
				return stream.ToArray();
			}
		}

		public static T deserializeProtoObject<T>(byte[] bytes)
		{
			using (MemoryStream stream = new MemoryStream(bytes))
			{
				return (T)_model.Deserialize(stream, null, typeof(T));
			}
		}

		/// <summary>
		/// Writes the object to the file, replacing it, and creates the folder if needed.
		/// </summary>
		public static void saveObjectToPath<T>(string path, T obj)
		{
			string dir = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(dir))
			{
				Directory.CreateDirectory(dir);
			}
			File.WriteAllBytes(path, serializeProtoObject(obj));
		}
	}
}
