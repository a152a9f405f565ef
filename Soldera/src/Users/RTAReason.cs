/*
 * Reasons, with NONE as the zero default value and VICTORY as the other value.
 */
namespace Users
{
	public enum RTAReason
	{
		NONE,

		VICTORY
	}
}
