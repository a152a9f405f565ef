/*
 * Parameterless callback raised when a sprite animation ends.
 */
namespace FightAnimationSystem
{
	public delegate void SpriteAnimationEndedCallback();
}
