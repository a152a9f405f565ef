/*
 * Console command that turns an fps reading on or off. While Show is true, the console's Update
 * calls Update every frame, which moves currentFps a fixed fraction of the way toward 1 /
 * Time.deltaTime, giving a moving average.
 */
using UnityEngine;

namespace Soldera.Console
{
	public partial class SolderaConsole
	{
		private class SolderaConsoleCommandFps : SolderaConsoleCommand
		{
			private const float frames = 5f;
			private static float multiplier = 1f;
			private static bool _show;
			
			public static float currentFps
			{
				get; private set;
			}
			
			public static bool Show
			{
				get
				{
					return _show;
				}
				set
				{
					_show = value;
				}
			}
			
			public SolderaConsoleCommandFps() : base("fps", "gives an average fps over the last " + frames + " frames")
			{
				multiplier = 0.2f;
			}
			
			public override void command(string[] args)
			{
				if (args.Length != 1)
				{
					writeError("Only 0 or 1 is required as a unique argument");
				}
				else
				{
					if (args[0] == "0")
					{
						Show = false;
					}
					else if (args[0] == "1")
					{
						Show = true;
					}
					else
					{
						writeError("Only 0 or 1 are accepted as the argument");
					}
				}
			}
			
			public static void Update(float deltaTime)
			{
				// With multiplier 0.2, a reading of 60 followed by a 30 fps frame becomes 60 + (30
				// - 60) * 0.2 = 54.
				currentFps = Mathf.Lerp(currentFps, 1f / Time.deltaTime, multiplier);
			}
		}
	}
}
