/*
 * Builds a LinearConverter from four keys, exposes its curve for inspection, and writes the
 * converted value of input into output every frame.
 */
using UnityEngine;


public class LinearConverterTester : MonoBehaviour
{
	public AnimationCurve converter;
	private SOLDERA.Map.Utils.LinearConverter linearConverter;
	public float input;
	public float output;
	
	void Start()
	{
		linearConverter = new SOLDERA.Map.Utils.LinearConverter();
		linearConverter.SetKey(0, 0);
		
		linearConverter.SetKey(8, 4);
		linearConverter.SetKey(9, 12);
		
		linearConverter.SetKey(12, 18);
		
		// Called after every key is set and before the curve is read or values are converted.
		linearConverter.ApplyChanges();
		converter = linearConverter.DEV_getCurve();
	}
	
	void Update()
	{
		output = linearConverter.getValue(input);
	}
}
