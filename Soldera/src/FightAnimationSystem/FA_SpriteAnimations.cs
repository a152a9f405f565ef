using UnityEngine;

namespace FightAnimationSystem
{
	/// <summary>
	/// Fades the sprite's alpha from one value to another. By default the children fade along
	/// (those that allow alpha propagation).
	/// </summary>
	public class FA_FadeTo : FA_SpriteAnimation<FA_Sprite>
	{
		public bool propagateToChildren = true;

		private float from;
		private float to;

		public FA_FadeTo(float from, float to, float time, float delay = 0) : base (time, delay)
		{
			this.from = from;
			this.to = to;
		}

		protected override void update(FA_Sprite target)
		{
			target.ChangeAlpha(Mathf.Lerp(from, to, Lerp), propagateToChildren);
		}
	}

	/// <summary>
	/// Tints the sprite itself from one color to another; children keep theirs.
	/// </summary>
	public class FA_ChangeColor : FA_SpriteAnimation<FA_Sprite>
	{
		private Color from;
		private Color to;

		public FA_ChangeColor(Color from, Color to, float time, float delay = 0) : base (time, delay)
		{
			this.from = from;
			this.to = to;
		}

		protected override void update(FA_Sprite target)
		{
			target.ChangeColor(Color.Lerp(from, to, Lerp));
		}
	}

	/// <summary>
	/// Counts a number sprite from one value to another, e.g. 0 to 40 shows 20 halfway.
	/// </summary>
	public class FA_AnimationChangeNumber : FA_SpriteAnimation<ValueChangingSprite>
	{
		private int from;
		private int to;

		public FA_AnimationChangeNumber(int from, int to, float time, float delay = 0) : base (time, delay)
		{
			this.from = from;
			this.to = to;
		}

		protected override void update(ValueChangingSprite target)
		{
			target.Value = (int)System.Math.Round(Mathf.Lerp(from, to, Lerp));
		}
	}
}
