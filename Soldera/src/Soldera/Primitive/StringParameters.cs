/*
 * Collects strings in numbered slots and returns them as a fresh array, filling skipped slots with
 * empty strings and turning null values into empty strings; negative indexes are ignored.
 */
using System;
using System.Collections.Generic;

namespace SOLDERA.Primitive
{
	[Serializable]
	public class StringParameters
	{
		
		private IList<string> values;

		public StringParameters()
		{
		}
		
		public static StringParameters Create()
		{
			return new StringParameters()
			{
				values = new List<string>(),
			};
		}

		public void AddValue(object value, int index)
		{
			if (index < 0)
			{
				return ;
			}
			if (index < values.Count)
			{
				values[index] = value == null ? string.Empty : value.ToString();
				return ;
			}

			// Slots up to the index are appended: with one value stored, AddValue(x, 3) gives a
			// gap of 2, adds two empty strings and then x, for four values.
			int gap = index - values.Count ;
			for (int i = 0 ; i <= gap ; i++)
			{
				if (i == gap)
				{
					values.Add(value == null ? string.Empty : value.ToString()) ;
					continue ;
				}
				values.Add(string.Empty) ;
			}
		}
		
		public string[] GetParameters()
		{
			// An empty list gives null, not an empty array.
			if (values.Count == 0)
			{
				return null ;
			}
			string[] parameters = new string[values.Count];
			for (int i = 0 ; i < values.Count ; i++)
			{
				parameters[i] = values[i] ;
			}
			return parameters;
		}
		
		public void Dispose()
		{
			values.Clear();
			values = null;
		}
		
		public void Clear()
		{
			values.Clear();
		}

	}

}
