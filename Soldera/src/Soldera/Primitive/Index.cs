/*
 * A grid position of column and row integers, with exact equality, a readable string form and a
 * zero origin.
 */
using System;

namespace SOLDERA.Primitive
{
	public struct Index
	{
		public int column;
		public int row;

		public bool IsEqual (Index index)
		{
			return column == index.column && row == index.row;
		}
		
		public override string ToString()
		{
			return "Column: " + column + " Row: " + row;
		}
		
		public static Index Zero()
		{
			Index index;
			index.column = 0;
			index.row = 0;
			return index;
		}

	}

}
