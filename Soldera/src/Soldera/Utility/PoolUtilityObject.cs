/*
 * Tags a pooled object with its Resources filename so Push returns it to that pool.
 */
using UnityEngine;

namespace SOLDERA.Utility
{	
	public class PoolUtilityObject : MonoBehaviour
	{
		private string filename;
			
		public void Awake()
		{
		}
	
		public void Push()
		{
			// GetInstance returns null once the application is quitting.
			PoolUtility.GetInstance().Push(Filename, gameObject);
		}
		
		public string Filename
		{
			get
			{
				return filename;
			}
			set
			{
				this.filename = value;
			}
		}
	}
}
