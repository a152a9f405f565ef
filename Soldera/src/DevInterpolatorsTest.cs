/*
 * Animates a float from 0 to 1000000 and back, two seconds each way at five frames per second,
 * logging it every frame; the end callback chains the return leg, then pauses the editor.
 */
using UnityEngine;
using SOLDERA.Map.Sprite;

public class DevInterpolatorsTest : MonoBehaviour {

	FloatInterpolator test;
	public float value;

	void Awake ()
	{
		Application.targetFrameRate = 5;

        test = new FloatInterpolator(0);

        test.setTarget(1000000, 2.0f);

        test.interpolationEndedCallback = () => {
            test.setTarget(0, 2.0f);
            test.interpolationEndedCallback = () => {
                Debug.Break();
            };
        };

        value = 0;
	}

	void Update ()
	{
		AnimatedInterpolatorManager.update (Time.time);

        Debug.Log(test.value + " " + test.isAnimated);

		value = test.value;
	}

}
