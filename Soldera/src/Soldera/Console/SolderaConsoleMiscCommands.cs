/*
 * Declares a static init method with an empty body.
 */
using UnityEngine;

namespace Soldera.Console
{
	public class SolderaConsoleMiscCommands
	{
		public static void init()
		{
		}
	}
}
