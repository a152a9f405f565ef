/*
 * Extension that runs a delegate on each item of any enumerable. The using block disposes the
 * enumerator whether the loop finishes or the delegate throws.
 */
using System.Collections.Generic;

namespace SOLDERA.Map.Utils
{
	public static class Loop
	{
		public delegate void ForEachFunction<T>(T item);
		
		public static void forEach<T>(this IEnumerable<T> collection, ForEachFunction<T> action)
		{
			using (IEnumerator<T> enumerator = collection.GetEnumerator())
			{
				while(enumerator.MoveNext())
				{
					action(enumerator.Current);
				}
			}
		}
	}
}
