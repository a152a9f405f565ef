/*
 * Pairs a specialty kind with its description.
 */
using Com.NordeVo.Utility;


namespace Fight
{
	public interface IFightingSpecialtyDefinition
	{
		SpecialtyType SpecialtyType { get; }

		Description Description { get; }
	}
}
