/*
 * Runs an in-game command console as a singleton. The first component to wake becomes instance,
 * registers the built-in commands in a static name-to-command dictionary and pre-fills the static
 * log. ProcessCommand handles every line, whether it is typed, comes from the virtual keyboard or
 * comes from an exec batch: it echoes the line, splits it on spaces and passes the remaining words
 * to the matching command. Commands answer through write, writeError and writeWarning, which
 * append rich-text lines to a log trimmed from the front. Update samples fps each frame and, only
 * while showConsole is set, polls the touch keyboard.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Soldera.Console
{
	/// <summary>
	/// Console singleton.
	/// Please attach this component to the Root gameobject in the Game_old 0 scene to make the command line console work
	/// </summary>
	public partial class SolderaConsole : MonoBehaviour
	{
		public static SolderaConsole instance { get; private set; }
		
		private static string commandLine = string.Empty;
		private static List<string> log = new List<string>();
		/// <summary>
		/// Log capacity: Awake adds this many blank lines, and from then on write keeps the log at
		/// lineNumber + 1 entries.
		/// </summary>
		private static int lineNumber = 20;
		/// <summary>
		/// The help and commands commands receive this same dictionary, so they see every later
		/// registration and removal.
		/// </summary>
		private static Dictionary<string, SolderaConsoleCommand> commands = new Dictionary<string, SolderaConsoleCommand>();
		public static bool showConsole = false;
		
		public bool showConsoleGuiButton = true;
		
		private List<string> stackTraces = new List<string>();
		private UnityEngine.TouchScreenKeyboard virtualKeyboard;
        /// <summary>
        /// Holds the done value from the previous frame, so a finished keyboard entry is processed
        /// once, on its change from false to true, and not on every frame it stays done.
        /// </summary>
        private bool savedDone;
		private const int maxTraces = 50;
		
		/// <summary>
		/// Awake instance of the console on level initialization
		/// </summary>
		private void Awake()
		{
			// A duplicate removes only this component and skips registration and pre-filling.
			// Because the log is static, pre-filling again would add another lineNumber blank
			// lines.
			if (instance != null)
			{
				Destroy(this);
				return;
			}
			
			instance = this;
			
			registerConsoleCommand(new SolderaConsoleCommandHelp(commands));
			registerConsoleCommand(new SolderaConsoleCommandCommands(commands));
			registerConsoleCommand(new SolderaConsoleCommandExec());
			registerConsoleCommand(new SolderaConsoleCommandFps());
			registerConsoleCommand(new SolderaConsoleCommandResolution());
			registerConsoleCommand(new SolderaConsoleCommandVersion());
			
			for (int i = 0; i < lineNumber; ++i)
			{
				log.Add(string.Empty);
			}
		}

		static UnityEngine.Matrix4x4 scaledMatrix;

		public static void ResetConsoleMatrix(float externalCoefficent = 1f)
		{
			
		}

		#region Public Interfaces
		
		public static bool hasConsoleCommand(string commandName)
		{
			// Lowercases the name before the lookup, the same way ProcessCommand finds commands.
			return commands.ContainsKey(commandName.ToLower());
		}
		
		public static bool registerConsoleCommand(SolderaConsoleCommand consoleCommand)
		{
			// A command registered again under the same name (an actor rebuilt on reload) replaces
			// the old one.
			commands[consoleCommand.name] = consoleCommand;
			return true;
		}
		
		public static void unregisterCommand(SolderaConsoleCommand consoleCommand)
		{
			if (consoleCommand != null)
			{
				commands.Remove(consoleCommand.name);
			}
		}
		
		public static void unregisterCommand(string commandName)
		{
			// Unlike hasConsoleCommand, this matches the name exactly as given, without
			// lowercasing.
			if (commands.ContainsKey(commandName))
			{
				commands.Remove(commandName);
			}
		}
		
		public static void ProcessCommand(string command)
		{
			commandLine = command.Trim();
			if (commandLine == string.Empty)
			{
				return;
			}
			
			//Add text to log
			write("<b><color=yellow>> " + command + "</color></b>");
			
			// Splitting on single spaces keeps empty words. "fps  1" with two spaces gives the
			// arguments "" and "1", so fps rejects it for not having exactly one argument.
			string[] splitCommand = commandLine.Split(' ');
			
			if (commands.ContainsKey(splitCommand[0].ToLower()))
			{
				// Arguments are every word after the name. "resolution 0.75" yields the single
				// argument "0.75", and a bare name yields an empty array.
				string[] arguments = new string[splitCommand.Length - 1];
				Array.Copy(splitCommand, 1, arguments, 0, arguments.Length);
				commands[splitCommand[0].ToLower()].command(arguments);
			}
			else
			{
				writeError("Command not found: " + splitCommand[0]);
			}
			
			commandLine = string.Empty;
		}
		
		/// <summary>
		/// report a message in the console with a specific prefix and color
		/// </summary>
		/// <param name="line">the message to report</param>
		public static void writeError(string line)
		{
			write("<b><color=red>Error: " + line + "</color></b>");
		}
		
		public static void writeWarning(string line)
		{
			write("<b><color=yellow>Warning: " + line + "</color></b>");
			
		}
		
		public static void write(string line)
		{
			//Remove entry if the log is full
			if (log.Count > lineNumber)
			{
				log.RemoveAt(0);
			}
			
			//Add text to log
			log.Add(line);
		}
		
		#endregion
		
		private Vector3 screenToGui(Vector3 position)
		{
			// Screen y grows upward from the bottom and GUI y grows downward from the top. On a
			// 1080-pixel-high screen, y 100 becomes 980.
			position.y = Screen.height - position.y;
			
			return position;
		}
		
		private Vector3 mouseToGui()
		{
			return screenToGui(Input.mousePosition);
		}
		
		private void Update()
		{
			// Only the singleton instance polls, so fps sampling and keyboard handling happen once
			// per frame.
			if (instance != this)
			{
				return;
			}
			
			//Update fps
			if (SolderaConsoleCommandFps.Show)
			{
				// Sampling continues while the console is hidden.
				SolderaConsoleCommandFps.Update(Time.deltaTime);
			}
			
			if (showConsole == false)
			{
				return;
			}
			
			if (TouchScreenKeyboard.visible && virtualKeyboard == null)
			{
				virtualKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false);
			}
			
			if (virtualKeyboard != null)
            {
                if (virtualKeyboard.done != savedDone && virtualKeyboard.done)
                {
					ProcessCommand(virtualKeyboard.text);
                }

                savedDone = virtualKeyboard.done;
            }
		}
		
		private void handleLog(string logString, string stackTrace, LogType type)
		{
			if (type == LogType.Exception)
			{
				logString = "<b><color='#ff8000'>Unity Exception: " + logString + "</color></b>";
			}
			
			if (type == LogType.Error)
			{
				logString = "<b><color=red>Unity Error: " + logString + "</color></b>";
			}
			else if (type == LogType.Warning)
			{
				logString = "<b><color=yellow>Unity Warning: " + logString + "</color></b>";
			}
			
			
			if (type == LogType.Error || type == LogType.Exception)
			{
				// The list is capped at maxTraces: when it holds 50 entries, the oldest is dropped
				// before the new one is added.
				if (stackTraces.Count == maxTraces)
				{
					stackTraces.RemoveAt(0);
				}
				
				//record the stacktrace for latter analytics
				stackTraces.Add(logString);
			}
		}
	}
}
