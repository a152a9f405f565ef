/*
 * Console command that writes a fixed version string and a fixed build number to the console log.
 */
using UnityEngine;

namespace Soldera.Console
{
	public partial class SolderaConsole
	{
		private class SolderaConsoleCommandVersion : SolderaConsoleCommand
		{
			public SolderaConsoleCommandVersion() : base("version", "Gives the current software version")
			{
				
			}
			
			public override void command(string[] args)
			{
				write("Current version is: 1.0.2");
				write("Current build number is: " + 371);
			}
		}
	}
}
