/*
 * Holds an asset's atlas name and id and converts it to and from the Asset transfer object. Both
 * conversions map null to null.
 */
namespace Com.NordeVo.Asset
{
	using Com.NordeVo.Calls.Dto;

	public class AssetDefinition
	{
		public string Atlas;
		public string Id;

		/// <summary>
		/// Fields left unset are null.
		/// </summary>
		public AssetDefinition(): this(null, null) {}
		public AssetDefinition(string id): this(null, id) {}

		public AssetDefinition(string atlas, string id)
		{
			Atlas = atlas;
			Id = id;
		}

		public static AssetDefinition FromDto(Asset dto)
		{
			if (dto == null) {
				return null;
			}
			return new AssetDefinition(dto.atlas, dto.id);
		}
		
		public static Asset ToDto(AssetDefinition asset)
		{
			if (asset == null) {
				return null;
			}
			return new Asset { id = asset.Id, atlas = asset.Atlas };
		}
	}
}
