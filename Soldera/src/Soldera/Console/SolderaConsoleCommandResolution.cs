/*
 * Console command that scales the resolution by a factor clamped to 0.5–1. The factor applies to
 * the screen size captured when the console built this command in Awake, and the result is always
 * fullscreen.
 */
using UnityEngine;

namespace Soldera.Console
{
	public partial class SolderaConsole
	{
		private class SolderaConsoleCommandResolution : SolderaConsoleCommand
		{
			int w;
			int h;
			
			public SolderaConsoleCommandResolution() : base("resolution", "DEV ONLY: Sets a new resolution [0.5f-1f]")
			{
				w = Screen.width;
				h = Screen.height;
			}
			
			public override void command(string[] args)
			{
				if (args.Length != 1)
				{
					writeError("Needs exactly one float argument");
				}
				else
				{
					float val = 1f;
					
					if (float.TryParse(args[0], out val))
					{
						val = Mathf.Clamp(val, 0.5f, 1f);
						
						// With a captured 1920×1080, "0.75" sets 1440×810, and "2" is clamped to 1
						// and restores 1920×1080.
						Screen.SetResolution((int)(w * val), (int)(h * val), true);
						ResetConsoleMatrix(val);
					}
					else
					{
						writeError("Argument must be a floating point value");
					}
				}
			}
			
		}
	}
}
