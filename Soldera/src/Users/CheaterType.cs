using System;

namespace Users
{
	/// <summary>
	/// Enum of all the different type of cheat available
	/// </summary>
	public enum CheaterType
	{
		/// <summary>
		/// NONE is value 0. The other members key CheaterDataList.
		/// </summary>
		NONE,

		SPEED,
		MEMORY
	}
}
