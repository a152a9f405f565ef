/*
 * A concrete FA_Sprite with no added behaviour, used for plain atlas images.
 */
using UnityEngine;

namespace FightAnimationSystem
{
    public class SimpleSprite : FA_Sprite
    {
        public SimpleSprite(string name, string spritename, Vector2 size) :
            base(name, spritename, size)
        {
        }
    }
}
