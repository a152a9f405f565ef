using UnityEngine;

namespace FightAnimationSystem
{
	/// <summary>
	/// One fighter of a fight replay: the big character sprite on its side of the screen (main) and
	/// its small portrait in the attack-order bar (secondary). Both start hidden.
	/// </summary>
	public class FightAnimationCharacter
	{
		public CharacterSprite main;
		public CharacterSecondarySprite secondary;

		/// <summary>
		/// Where the main sprite stands during the fight, and the offset to its off-screen start.
		/// </summary>
		public Vector3 finalMainPosition;
		public Vector3 StartOffset;

		public FightAnimationCharacter(string name, string mainSpritename, string secondarySpritename, int life, int units, int level, int speed, string deathSoundId, string hitSpritename, Color teamColor)
		{
			main = new CharacterSprite(name, mainSpritename, life, units, level, deathSoundId, hitSpritename);
			main.ChangeAlpha(0, true);
			secondary = new CharacterSecondarySprite(name, secondarySpritename, life, speed, teamColor);
			secondary.ChangeAlpha(0, true);
		}

		/// <summary>
		/// Shows the portrait at its slot of the attack-order bar, at the small scale turns grow
		/// from.
		/// </summary>
		public void ShowSecondary2(Vector3 position, float delay)
		{
			secondary.Position = position;
			secondary.Scale = Vector3.one * 0.5f;
			secondary.FadeIn(0.25f, delay);
		}

		public void Hit(int damage, int unitsLeft, float delay)
		{
			main.Hit(damage, unitsLeft, delay);
			secondary.Hit(damage, unitsLeft, delay);
		}
	}
}
