/*
 * Draws a lighter character token: a white frame below it holding a speed icon and number, plus a
 * strip in the team colour. Damage is not shown. A hit only matters once no units remain, and then
 * the token half-fades, shakes and a kill cross fades in over it.
 */
using UnityEngine;

namespace FightAnimationSystem
{
    public class CharacterSecondarySprite : CharacterSpriteBase
    {
        private SimpleSprite bg;
        private SimpleSprite wing;
        private NumberSprite speedSprite;
        private SimpleSprite teamBar;

        /// <summary>
        /// Speed is passed to the base as its ability value.
        /// </summary>
        public CharacterSecondarySprite(string name, string spritename, int life, int speed, Color teamColor) :
            base(name, spritename, life, speed)
        {
            bg = new SimpleSprite("bg", "frame_fight_white", new Vector2(1.5f, .75f));
            bg.Position = Vector3.down * 1.2f;
            bg.Scale = Vector3.one * 1.2f;
            AddChild(bg);

            wing = new SimpleSprite("speed", "icon_speed", Vector2.one * .65f);
            wing.Position = Vector3.left * .3f;
            bg.AddChild(wing);

            speedSprite = new NumberSprite("speed", speed);
            speedSprite.Position = Vector3.right * .3f;
            speedSprite.Scale = Vector3.one * 1.5f;
            bg.AddChild(speedSprite);

            teamBar = new SimpleSprite("teamBar", "white", new Vector2(2f - 0.2f, .25f));
            teamBar.Position = Vector2.down * 2f;
            teamBar.ChangeColor(teamColor);
            AddChild(teamBar);
        }
        /// <summary>
        /// Nothing is drawn for ability here; the speed number in the frame stands in for it.
        /// </summary>
        protected override void SetAbility()
        {
        }

        public override void Hit(int damage, int unitsLeft, float delay)
        {
            // Damage is ignored; only the unit count decides death.
            if (unitsLeft == 0)
            {
                Die(delay);
            }
        }

        private SimpleSprite death;

        protected override void Die(float delay)
        {
            FA_FadeTo fade = new FA_FadeTo(1f, 0.5f, 0.25f, delay);
            // Only the token itself fades to half alpha, so the frame, team strip and cross stay
            // fully opaque.
            fade.propagateToChildren = false;
            AddAnimation(fade);

            AddAnimation(new FA_AnimationShake(Position, .2f, .25f, delay));

            death = new SimpleSprite("KillCross", "troops_killed_cross", Vector3.one * 1.5f);
            // The cross starts invisible and fades in over 0.1 s after the same delay as the
            // shake.
            death.ChangeAlpha(0);
            death.AddAnimation(new FA_FadeTo(0, 1, .1f, delay));
            AddChild(death);
        }
    }
}
