/*
 * Animates four colours together, each corner with its own ColorInterpolator. The parent
 * animation, started with a null target, supplies the shared timing, end state and callback, while
 * evaluateAt copies the four child results into one reused array.
 */
using UnityEngine;

namespace SOLDERA.Map.Sprite {
/// <summary>
/// Interpolates 4 Colors simultaneously with one call to setTarget.
///
/// Could be used for 4-corner colored boards
/// </summary>
public class Color4_Interpolator : AnimatedInterpolatorGeneric<Color[]>
{
	private ColorInterpolator[] colorInterpolators = new ColorInterpolator[4];
	private Color[] bufferedColors = new Color[4];

	// -------------------------------------------------------------------------

    public Color4_Interpolator(Color color) : this(new Color[] {color, color, color, color}) {}

    public Color4_Interpolator(Color[] colors) {
		for (int i = 0; i < 4; i++) {
			colorInterpolators[i] = new ColorInterpolator(colors[i]);
		}
		// The caller's array itself becomes the buffer, so later updates are written into that
		// array.
		bufferedColors = colors;
    }

	public new Color[] value {
		get {
			return bufferedColors;
		}
	}
	
	// -------------------------------------------------------------------------
	
	public void setTarget (Color color1, Color color2, Color color3, Color color4, float time = 0)
	{
        // Set dummy parent target
        setTarget(null, time);

        colorInterpolators[0].setTarget(color1, time);
        colorInterpolators[1].setTarget(color2, time);
        colorInterpolators[2].setTarget(color3, time);
        colorInterpolators[3].setTarget(color4, time);
        // A zero-time target never gives the parent a curve, so evaluateAt may skip the children;
        // the colours are copied here instead.
        if (time == 0) {
            bufferedColors[0] = color1;
            bufferedColors[1] = color2;
            bufferedColors[2] = color3;
            bufferedColors[3] = color4;
        }
	}

	public override Color[] evaluateAt (float time)
	{
		if (interpolator != null) {
			for (int i = 0; i < 4; i++) {
				bufferedColors[i] = colorInterpolators[i].evaluateAt(time);
			}
		}
		return bufferedColors;
	}
}
}
