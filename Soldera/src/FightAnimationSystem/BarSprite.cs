/*
 * Draws a gauge as a black backing quad with a child fill quad. Each Value assignment (routed by
 * ValueChangingSprite to setValue) clamps the value to min..max. It then turns the value's
 * fraction of that range into the fill's x scale and a left-anchoring x shift, and recolours the
 * fill in three bands as the fraction drops.
 */
using UnityEngine;

namespace FightAnimationSystem
{
    public class BarSprite : ValueChangingSprite
    {
        public int min, max; //Not clamped by min, max constraints

        private const float padding = .025f;
        private FA_Sprite valueBar;
        private float xOffset;
        private Vector3 scale = Vector3.one;
        private Vector3 position = Vector3.zero;
        private Color previousColor;

        public BarSprite(string name, int min, int max, int value, Vector2 size) :
            base(name, "element_gauge_shape", size)
        {
            // The backing is black, and turning off colour propagation keeps it black when an
            // ancestor pushes a colour down its children.
            ChangeColor(Color.black);
            AllowColorPropagation = false;

            valueBar = new SimpleSprite(name + "_valuebar", "element_gauge_shape", size - Vector2.one * padding * 2);
            AddChild(valueBar);

            // Left edge of the backing in local space; setValue slides the fill's centre between
            // this edge and 0.
            xOffset = -size.x * .5f;
            this.min = Mathf.Min(min, max);
            // Built from the parameters, max ends up at least one above this.min, so max - min is
            // never zero in setValue.
            this.max = Mathf.Max(min + 1, max);
            Value = Mathf.Clamp(value, min, max);
        }

        public int Min
        {
            get { return min; }
            set
            {
                // Keeps min strictly below max; the shown value is not re-clamped until the next
                // assignment.
                min = Mathf.Min(value, max - 1);
            }
        }

        public int Max
        {
            get { return max; }
            set
            {
                max = Mathf.Max(min + 1, value);
            }
        }

        protected override void setValue(int value)
        {

            _value = Mathf.Clamp(value, min, max);
            // Fraction of the range, e.g. min 0, max 200, value 50 gives 0.25.
            scale.x = (float)(_value - min) / (max - min);
            // Scaling a centred quad shrinks it toward its centre, so the centre is moved left to
            // keep the fill anchored at the left edge; with size.x 1.9 and fraction 0.25, x =
            // Lerp(-0.925, 0, 0.25) = -0.69375.
            position.x = Mathf.Lerp(xOffset + padding, 0, scale.x);
            valueBar.Scale = scale;
            valueBar.Position = position - Vector3.forward * .01f;

            Color color;
            if (scale.x > .66f)
            {
                color = lifeHigh;
            }
            else if (scale.x > .33f)
            {
                color = lifeMedium;
            }
            else
            {
                color = lifeLow;
            }

            // The fill is only recoloured when the band changes, not on every value step.
            if (color != previousColor)
            {
                valueBar.ChangeColor(color);
                previousColor = color;
            }
        }

        private static Color lifeHigh = new Color(0.3764706f, 0.79607844f, 0.2784314f);
        private static Color lifeMedium = new Color(0.9529412f, 0.40392157f, 0.039215688f);
        private static Color lifeLow = new Color(0.78039217f, 0.10980392f, 0f);
    }
}
