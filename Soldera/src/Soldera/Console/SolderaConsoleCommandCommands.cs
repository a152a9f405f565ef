/*
 * Console command that writes how many commands are registered and then each name. It reads the
 * console's own dictionary, so commands registered later also appear.
 */
using SOLDERA.Map.Utils;
using System.Collections.Generic;

namespace Soldera.Console
{
	public partial class SolderaConsole
	{
		private class SolderaConsoleCommandCommands : SolderaConsoleCommand
		{
			Dictionary<string, SolderaConsoleCommand> commands;
			
			public SolderaConsoleCommandCommands(Dictionary<string, SolderaConsoleCommand> commands) : base("commands", "Lists all available console commands")
			{
				this.commands = commands;
			}
			
			public override void command(string[] args)
			{
				write(commands.Count + " available commands");
				Loop.forEach(commands, pair => write(pair.Key));
			}
		}
	}
}
