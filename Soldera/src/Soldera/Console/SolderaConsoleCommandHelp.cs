/*
 * Console command that calls help() on the command named by its first argument. It looks the name
 * up in the console's shared dictionary and ignores any further arguments.
 */
using System.Collections.Generic;

namespace Soldera.Console
{
	public partial class SolderaConsole
	{
		private class SolderaConsoleCommandHelp : SolderaConsoleCommand
		{
			Dictionary<string, SolderaConsoleCommand> commands;
			
			public SolderaConsoleCommandHelp(Dictionary<string, SolderaConsoleCommand> commands) : base("help", "Gives information about a command")
			{
				this.commands = commands;
			}
			
			public override void command(string[] args)
			{
				if (args.Length == 0)
				{
					write("Type help followed by the name of the command");
				}
				else
				{
					// The name is matched exactly as typed, case included.
					if (commands.ContainsKey(args[0]))
					{
						commands[args[0]].help();
					}
					else
					{
						writeError("Command " + args[0] + " was not found");
					}
				}
			}
		}
	}
}
