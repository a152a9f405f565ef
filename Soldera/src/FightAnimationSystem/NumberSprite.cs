/*
 * Draws an integer as a centred row of digit quads named "numbers_" plus each character. A pooled
 * list of digit sprites is reused across values. Digits beyond the current length are detached but
 * kept for later.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FightAnimationSystem
{
    public class NumberSprite : ValueChangingSprite
    {
        public NumberSprite(string name, int number) :
            base(name)
        {
            Value = number;
        }

        private static readonly Vector2 fontSize = new Vector2(.25f, .5f);
        private List<SimpleSprite> list = new List<SimpleSprite>();

        protected override void setValue(int number)
        {
            string str = number.ToString();
            // Centres the row, e.g. "123" starts at 0.25 * -1 = -0.25, placing digits at -0.25, 0
            // and 0.25; a negative sign is a character too.
            Vector3 offset = new Vector3(fontSize.x * (-(float)(str.Length - 1) * .5f), 0, 0);

            for (int i = 0; i < str.Length; ++i)
            {
                string spritename = "numbers_" + str[i];

                if (list.Count == i)
                {
                    list.Add(new SimpleSprite("digit_" + i, spritename, fontSize));
                }

                SimpleSprite digit = list[i];

                if (digit.Spritename != spritename)
                {
                    digit.Spritename = spritename;
                }

                digit.Position = offset;
                offset.x += fontSize.x;
                // AddChild ignores digits already attached, so re-adding each one every call only
                // reattaches those removed earlier.
                AddChild(digit);
            }

            for (int i = str.Length; i < list.Count; ++i)
            {
                // Surplus digits leave the tree but stay in the pool for longer numbers later.
                RemoveChild(list[i]);
            }

            _value = number;
        }
    }
}
