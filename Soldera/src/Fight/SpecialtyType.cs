/*
 * Fighting specialty kinds, with NONE as the zero value.
 */
namespace Fight
{
	public enum SpecialtyType
	{
		NONE, LOREM, IPSUM
	}
}
