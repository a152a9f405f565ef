/*
 * Draws a main fight unit. Below the character, a gauge frame holds a life BarSprite with range
 * 0..life, a unit counter and a row of five level stars. Hit shows a damage number that counts up,
 * rises and fades. It also drains the bar (animated or at once), sets the unit count, shakes the
 * sprite and flashes a hit overlay. When life reaches zero it calls Die, which tints, lifts and
 * fades the sprite and plays a death sound.
 */
using SOLDERA;
using SOLDERA.Sound;
using System.Collections.Generic;
using UnityEngine;

namespace FightAnimationSystem
{
    public class CharacterSprite : CharacterSpriteBase
    {
        protected BarSprite bar;

        public int Life { get { return bar.Value; } }

        private string deathSoundId, hitSpritename;

        private NumberSprite unitsNumber;
        private NumberSprite damageNumber;

        public int Units { get { return unitsNumber.Value; } set { unitsNumber.Value = value; } }

        private const int maxLevel = 5;
        private const float starSize = .25f;
        private Vector3 levelOffset = Vector3.up * .3f;

        private List<SimpleSprite> levelSprites = new List<SimpleSprite>();

        private SimpleSprite jauge;
        private SimpleSprite hit;

        public CharacterSprite(string name, string spritename, int life, int units, int level, string deathSoundId, string hitSpritename) :
            base(name, spritename, life, level + 1)
        {
            // All children (gauge, bar, stars, numbers) inherit this 1.5 scale through the
            // transform chain.
            Scale = Vector3.one * 1.5f;
            
            jauge = new SimpleSprite("jauge", "element_gauge_bg", new Vector2(2.5f, .6f));
            jauge.Position = Vector3.down * 1.05f;
            jauge.Scale = Vector3.one * .75f;
            AddChild(jauge);
            
            bar = new BarSprite("jaugeBar", 0, life, life, new Vector2(1.9f, .3f));
            bar.Position = new Vector3(.2525f, .025f, 0);
            jauge.AddChild(bar);

            unitsNumber = new NumberSprite("units", units);
            unitsNumber.Position = new Vector3(-.975f, .02f, 0);
            jauge.AddChild(unitsNumber);

            // The stars are children of the gauge, so this call must come after it is built; the
            // base constructor does not call SetAbility itself.
            SetAbility();

            this.deathSoundId = deathSoundId;
            this.hitSpritename = hitSpritename;
        }

        #region Level Level

        protected override void SetAbility()
        {
            // Starts at -(5 - 1) / 2 = -2 and steps by 1, so after scaling by starSize the stars
            // sit at x = -0.5, -0.25, 0, 0.25, 0.5 and y 0.3.
            Vector3 offset = Vector3.left * (maxLevel - 1) * .5f;

            for (int i = 0; i < maxLevel; ++i)
            {
                // Stars with index below Ability are lit, e.g. level 2 gives Ability 3, lighting
                // stars 0 to 2 and leaving 3 and 4 inactive.
                string spritename = i < Ability ? "icon_star_flat" : "icon_star_flat_inactive";
                SimpleSprite star = new SimpleSprite("star_" + i, spritename, Vector2.one * starSize);
                star.Position = levelOffset + offset * starSize;
                jauge.AddChild(star);
                levelSprites.Add(star);
                ++offset.x;
            }
        }

        #endregion

        #region Animations

        public override void Hit(int damage, int unitsLeft, float delay)
        {
            Hit(damage, unitsLeft, delay, false);
        }

        /// <summary>
        /// With immediate set, the bar jumps straight to the new life instead of animating over
        /// 0.75 s.
        /// </summary>
        public void Hit(int damage, int unitsLeft, float delay, bool immediate)
        {
            if (damageNumber == null)
            {
                // Created on first hit and hidden with its children, so only the fade below makes
                // it appear.
                damageNumber = new NumberSprite("damage", 0);
                damageNumber.ChangeAlpha(0, true);
                AddChild(damageNumber);
            }

            // Reset to 0 so the counter always counts up from zero to the damage over 0.35 s.
            damageNumber.Value = 0;
            damageNumber.SetValueAnimated(damage, .35f, delay);
            damageNumber.AddAnimation(new FA_FadeTo(0, 1, .75f, delay), true);
            // Fades out for 0.25 s (starSize is reused as the duration) once the 0.75 s fade-in
            // ends, while it drifts up from 0.9 to 1.4 over 1 s.
            damageNumber.AddAnimation(new FA_FadeTo(1, 0, starSize, delay + .75f), false);
            damageNumber.AddAnimation(new FA_AnimationGoto(Vector3.up * .9f, Vector3.up * 1.4f, 1, delay), false);

            // Life left is worked out from the bar's current stored value and floored at 0, e.g.
            // 30 life hit for 50 gives 0.
            int lifeLeft = Mathf.Max(0, bar.Value - damage);
            if (!immediate)
            {
                bar.SetValueAnimated(lifeLeft, .75f, delay);
            }
            else
            {
                bar.Value = lifeLeft;
            }
            // The unit count changes at once, without waiting for the delay.
            unitsNumber.Value = unitsLeft;

            if (hit == null)
            {
                hit = new SimpleSprite("hit", hitSpritename, Vector2.one);
                hit.ChangeAlpha(0, false);
                // The overlay ignores alpha pushed down from this sprite, so a character fade does
                // not alter it.
                hit.AllowAlphaPropagation = false;
                AddChild(hit);
            }

            AddAnimation(new FA_AnimationShake(Position, .15f, .5f, delay), false);
            hit.AddAnimation(new FA_FadeTo(1, 0, .5f, delay), false);

            // Death is decided from the computed life, not from the animated bar, so Die is queued
            // with the same delay as the hit.
            if (lifeLeft <= 0)
            {
                Die(delay);
            }
        }

        protected override void Die(float delay)
        {
            AddAnimation(new FA_ChangeColor(Color.white, Color.red, .5f, delay), false);
            AddAnimation(new FA_AnimationGoto(Position, Position + Vector3.up, .5f, delay + .5f), false);
            AddAnimation(new FA_FadeTo(1, 0, .5f, delay + .5f), false);
            // The sound plays when Die is called, while the animations above wait for their
            // delays.
            SoundFxManager.Instance.PlaySound(deathSoundId);
        }

        #endregion
    }
}
