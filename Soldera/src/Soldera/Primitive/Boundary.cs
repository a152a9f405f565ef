/*
 * A rectangle stored as four float edges, with exact equality, size, center and a zero factory.
 * Width is right minus left and height top minus bottom, so top lies above bottom: edges left 1,
 * right 5, top 4, bottom 0 give size 4 by 4 and center (3, 2, 0), z always zero.
 */
using UnityEngine;

namespace SOLDERA.Primitive
{
	public struct Boundary
	{
		public float left;
		public float right;
		public float top;
		public float bottom;
		
		public bool IsEqual(Boundary boundary)
		{
			return left == boundary.left && right == boundary.right && top == boundary.top && bottom == boundary.bottom;
		}
		
		public Size GetSize() 
		{
			Size size = Size.Zero() ;
			size.width = right - left ;
			size.height = top - bottom ;
			return size;
		}
		
		public Vector3 GetCenter() 
		{
			Vector3 center = Vector3.zero;
			center.x = (left + right) / 2f;
			center.y = (top + bottom) / 2f;
			return center;
		}
		
		public override string ToString()
		{
			return "Left: " + left + " Right: " + right + " Top: " + top + " Bottom: " + bottom + " Width: " + this.GetSize().width + " Height: " + this.GetSize().height ;
		}		
		
		public static Boundary Zero()
		{
			Boundary boundary ;
			boundary.left = 0 ;
			boundary.right = 0 ;
			boundary.top = 0 ;
			boundary.bottom = 0 ;
			return boundary;
		}

	}

}
