/*
 * Base for sprites that show an integer. Setting Value calls the subclass's setValue, which must
 * store _value itself. SetValueAnimated swaps any pending number animation for a new one running
 * from the current value to the target.
 */
namespace FightAnimationSystem
{
    public abstract class ValueChangingSprite : FA_Sprite
    {
        public float AnimationTime = 1;
        private FA_AnimationChangeNumber valueChangeAnimation;
        protected int _value;

        /// <summary>
        /// Defaults give an empty sprite name and a zero-size quad.
        /// </summary>
        protected ValueChangingSprite(string name, string spritename = "", UnityEngine.Vector2 size = new UnityEngine.Vector2()) : base(name, spritename, size) { }

        public int Value
        {
            get { return _value; }
            set { setValue(value); }
        }

        public int AnimatedValue
        {
            get { return _value; }
            // Uses whatever duration the last SetValueAnimated call stored.
            set { SetValueAnimated(value, AnimationTime); }
        }

        public void SetValueAnimated(int number, float time, float delay = 0)
        {
            // Only one number animation runs at a time; a new target replaces the old one.
            if (valueChangeAnimation != null)
            {
                RemoveAnimation(valueChangeAnimation);
            }

            AnimationTime = time;
            valueChangeAnimation = new FA_AnimationChangeNumber(_value, number, AnimationTime, delay);
            AddAnimation(valueChangeAnimation);
        }
        protected abstract void setValue(int number);
    }
}
