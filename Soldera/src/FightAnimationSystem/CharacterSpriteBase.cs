/*
 * Shared base for fight characters. It fixes every one to a 2.7 x 2.7 quad and stores an ability
 * value. It wraps common move, scale and fade animations onto FA_Sprite's animation queue.
 * Subclasses draw the ability, handle hits and may replace the default red-tint death.
 */
using UnityEngine;

namespace FightAnimationSystem
{
    public abstract class CharacterSpriteBase : FA_Sprite
    {
        public static readonly Vector2 size = Vector2.one * 2.7f;

        public int Ability { get; private set; }

        public CharacterSpriteBase(string name, string spritename, int life, int ability) :
            base(name, spritename, size)
        {
            Ability = ability;
        }

        protected abstract void SetAbility();

        public void GoTo(Vector3 destination)
        {
            // Not propagated, but children still follow because they are placed through this
            // sprite's transform.
            AddAnimation(new FA_AnimationGotoNice(Position, destination, .5f), false);
        }

        public abstract void Hit(int damage, int unitsLeft, float delay);

        protected virtual void Die(float delay)
        {
            AddAnimation(new FA_ChangeColor(Color.white, Color.red, .5f, delay), false);
        }

        public void ScaleTo(Vector3 scale)
        {
            AddAnimation(new FA_AnimationScale(Scale, scale, .25f));
        }

        public void FadeIn(float time, float delay = 0)
        {
            // Only this sprite's alpha is zeroed first, while the fade itself is pushed to every
            // child.
            ChangeAlpha(0);
            AddAnimation(new FA_FadeTo(0, 1, time, delay), true);
        }

        public void FadeOut(float time, float delay = 0)
        {
            AddAnimation(new FA_FadeTo(1, 0, time, delay), true);
        }
    }
}
