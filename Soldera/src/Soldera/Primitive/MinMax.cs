/*
 * A float range with exact equality, its span (max minus min) and two factories.
 */
namespace SOLDERA.Primitive
{
	public struct MinMax
	{
		public float min;
		public float max;
		
		public bool IsEqual (MinMax minMax)
		{
			return min == minMax.min && max == minMax.max;
		}
		
		public float GetDifference()
		{
			return max - min ;
		}
		
		public override string ToString()
		{
			return "Min: " + min + " Max: " + max;
		}		
		
		/// <summary>
		/// Covers the whole float range; GetDifference on it overflows to positive infinity, since
		/// max minus min is twice float.MaxValue.
		/// </summary>
		public static MinMax Extreme()
		{
			MinMax minMax ;
			minMax.min = float.MinValue ;
			minMax.max = float.MaxValue ;
			return minMax;
		}
		
		public static MinMax With(float min, float max)
		{
			MinMax minMax ;
			minMax.min = min ;
			minMax.max = max ;
			return minMax;
		}

	}

}
