namespace Soldera.Console
{
	/// <summary>
	/// A console command, run by typing its name followed by its arguments.
	/// </summary>
	public abstract class SolderaConsoleCommand
	{
		public readonly string name;
		private readonly string description;

		protected SolderaConsoleCommand(string name, string description)
		{
			// ProcessCommand lowercases the typed name, so the name is kept lowercase to be found.
			this.name = name.ToLower();
			this.description = description;
		}

		public virtual void help()
		{
			SolderaConsole.write(name + ": " + description);
		}

		public abstract void command(string[] args);
	}
}
