/*
 * A sprite animation stepped by Update on a target, with a finished flag and an end callback.
 */
namespace FightAnimationSystem
{
	public interface IFA_SpriteAnimation
	{
		SpriteAnimationEndedCallback animationEndedCallback { get; }
		bool Finished { get; set; }

		void Update(FA_Sprite target);
	}
}
