/*
 * Each instance pairs filename and count arrays under an ID drawn from a static counter.
 */
using UnityEngine;

namespace SOLDERA.Utility
{
	public class PoolUtilityBatch
	{
		private 
		static int counter = 0;
		int id;
		private string[] filenames;
		private int[] counts;
		
		public PoolUtilityBatch(string[] filenames, int[] counts)
		{
			// IDs start at 1 and rise by one for each batch constructed.
			counter ++;
			id = counter;
			
			this.filenames = filenames;
			this.counts = counts;
		}

		public int GetID()
		{
			return id;
		}

		public string[] GetFilenames()
		{
			return filenames;
		}

		public int[] GetCounts()
		{
			return counts;
		}
	}
}
