using System;

namespace Com.NordeVo.Config
{
	/// <summary>
	/// Application version's values.
	/// </summary>
	public static class AppVersion {
		/// <summary>
		/// VERSION and BUILD are compile-time constants, so assemblies that reference them keep the
		/// old value until they are rebuilt.
		/// </summary>
		public const String 	VERSION			= "1.0.2";
		/// <summary>
		/// The build number should grow with every build, even when VERSION stays the same.
		/// </summary>
		public const Int32		BUILD			= 371;
	}
}
