using UnityEngine;

namespace Com.NordeVo.Utility
{
	public static class FileUtility
	{
		public static string CheckFilePathForWWWLoading(string filePath)
		{
			if(!filePath.Contains("://"))
			{
				return "file://" + filePath;
			}

			return filePath;
		}
	}
}
