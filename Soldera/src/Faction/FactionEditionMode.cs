/*
 * Tells whether an IEditableFaction creates a faction or edits one.
 */
namespace Faction
{
	public enum FactionEditionMode
	{
		CREATE,
		EDIT
	}
}
