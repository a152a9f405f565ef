using System;

namespace Com.NordeVo.Primitive
{
	/// <summary>
	/// Enum AlignmentType defines the way to align a widget.
	/// </summary>
	public enum AlignmentType
	{
		/// <summary>
		/// AlignmentTypeNone is the default, so a new Alignment starts unaligned on both axes.
		/// </summary>
		AlignmentTypeNone,
		AlignmentTypeTop,
		AlignmentTypeBottom,
		AlignmentTypeLeft,
		AlignmentTypeRight,
		AlignmentTypeCenter
	}
	
	/// <summary>
	/// Struct Alignment.
	/// </summary>
	public struct Alignment  {
		/// <summary>
		/// The vertical alignment.
		/// </summary>
		public AlignmentType  vertical;
		/// <summary>
		/// The horizontal alignment.
		/// </summary>
		public AlignmentType  horizontal;
	}
}
