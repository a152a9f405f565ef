using System.Collections.Generic;

namespace FightAnimationSystem
{
	/// <summary>
	/// Runs the animations of one sprite, once per update, and drops each one when it has
	/// finished.
	/// </summary>
	public class FA_SpriteAnimationManager
	{
		private FA_Sprite owner;
		private List<IFA_SpriteAnimation> animations = new List<IFA_SpriteAnimation>();

		public FA_SpriteAnimationManager(FA_Sprite owner)
		{
			this.owner = owner;
		}

		public bool HasAnimations { get { return animations.Count > 0; } }

		public void Add(IFA_SpriteAnimation animation)
		{
			if (!animations.Contains(animation))
			{
				animations.Add(animation);
			}
		}

		public void Remove(IFA_SpriteAnimation animation)
		{
			animations.Remove(animation);
		}

		public void RemoveAllAnimations()
		{
			animations.Clear();
		}

		/// <summary>
		/// Works on a copy, so an end callback may add or remove animations.
		/// </summary>
		public void Update()
		{
			List<IFA_SpriteAnimation> running = new List<IFA_SpriteAnimation>(animations);
			for (int i = 0; i < running.Count; i++)
			{
				running[i].Update(owner);
				if (running[i].Finished)
				{
					animations.Remove(running[i]);
				}
			}
		}
	}
}
