using Com.NordeVo.Calls.Dto;
using UnityEngine;

namespace Fight
{
	/// <summary>
	/// Provide some conversion functions from <see cref="Fight.SpecialtyType" /> -enum to the dto specialty type and back
	/// </summary>
	public static class SpecialtyTypeUtility
	{
		/// <summary>
		/// Converts the <see cref="Fight.SpecialtyType" /> instance to a dto specialty type
		/// </summary>
		/// <returns>
		/// The dto specialty type.
		/// </returns>
		/// <param name='type'>
		/// Original value
		/// </param>
		public static Com.NordeVo.Calls.Dto.SpecialtyType ToDto (SpecialtyType type)
		{
			// Only LOREM and IPSUM have their own dto value; every other type, NONE included,
			// becomes ARCHER. So ToDto then FromDto turns NONE into IPSUM.
			switch (type) {
			case SpecialtyType.LOREM:
				return Com.NordeVo.Calls.Dto.SpecialtyType.HEAVY_ARMOR;
			case SpecialtyType.IPSUM:
				return Com.NordeVo.Calls.Dto.SpecialtyType.ARCHER;
			default:
				return Com.NordeVo.Calls.Dto.SpecialtyType.ARCHER;
			}
		}

		/// <summary>
		/// Converts to fighting specialty
		/// </summary>
		/// <param name="dto">
		/// Specialty Data
		/// </param>
		/// <returns>
		/// The <see cref="Fight.SpecialtyType" />
		/// </returns>
		public static SpecialtyType FromDto (Com.NordeVo.Calls.Dto.SpecialtyType dto)
		{
			// Any dto value other than HEAVY_ARMOR and ARCHER maps to NONE, so an unknown server
			// specialty is never rejected.
			switch (dto) {
			case Com.NordeVo.Calls.Dto.SpecialtyType.HEAVY_ARMOR:
				return SpecialtyType.LOREM;
			case Com.NordeVo.Calls.Dto.SpecialtyType.ARCHER:
				return SpecialtyType.IPSUM;
			default:
				return SpecialtyType.NONE;
			}
		}
	}
}
