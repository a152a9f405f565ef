using UnityEngine;

namespace SOLDERA.Sound
{
	public static class SolderaPluginSound
	{
		// Permet d'obtenir l'état du son
		public static bool IsPLayingMusicFromDevice()
		{
			bool res = false;

            return res;
		}
	}
}
