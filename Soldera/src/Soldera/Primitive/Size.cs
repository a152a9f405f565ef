/*
 * A serializable width and height pair of floats with exact equality, a readable string form and a
 * zero factory; Boundary.GetSize builds one.
 */
using System;

namespace SOLDERA.Primitive
{
	[Serializable]
	public struct Size
	{
		public float width;
		public float height;
		
		public bool IsEqual (Size size)
		{
			return width == size.width && height == size.height;
		}
		
		public override string ToString()
		{
			return "Width: " + width + " Height: " + height ;
		}		
		
		public static Size Zero()
		{
			Size size;
			size.width = 0;
			size.height = 0;
			return size;
		}

	}

}
