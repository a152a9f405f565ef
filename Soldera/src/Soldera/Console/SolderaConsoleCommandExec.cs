/*
 * Console command that runs a named batch. A batch is a newline-separated list of command lines,
 * fed one at a time back through ProcessCommand as if each had been typed.
 */
using System.Collections.Generic;

namespace Soldera.Console
{
	public partial class SolderaConsole
	{
		private class SolderaConsoleCommandExec : SolderaConsoleCommand
		{
			private Dictionary<string, string> batches = new Dictionary<string, string>();
			
			public SolderaConsoleCommandExec() : base("exec", "DEV ONLY: Executes a command batch")
			{
				batches.Add("giveall", "addcredit 100000\naddjambon");
				batches.Add("dev", "addcredit 100000\naddjambon\nfps 1\nxpconstraint 0");
				batches.Add("drnow", "drinfl 10\ndrend 0");
			}
			
			public override void command(string[] args)
			{
				if (args.Length != 1)
				{
					writeError("Needs exactly one text argument (for now)");
				}
				else
				{
					// Batch names match case-sensitively, as typed.
					if (batches.ContainsKey(args[0]))
					{
						string[] tabs = batches[args[0]].Split('\n');
						// Lines run in order, and a line naming an unknown command only logs an
						// error; the remaining lines still run.
						for (int i = 0; i < tabs.Length; ++i)
						{
							SolderaConsole.ProcessCommand(tabs[i]);
						}
					}
					else
					{
						writeError("Batch [" + args[0] + "] was not found");
					}
				}
			}
		}
	}
}
