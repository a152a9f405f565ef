/*
 * Hands out result objects that pair a result type with a collected amount. Create reuses a pooled
 * instance when one exists and otherwise builds a new one, and Dispose hands the instance back to
 * the shared static pool for a later Create.
 */
using System;
using System.Collections.Generic;

namespace Shop
{
	public class CollectResult : IDisposable
	{
		//	Pool
		private static List<CollectResult> _pool;

		private CollectResult(){}

		//	-------------------------------------------------
		//	Public methods
		//	-------------------------------------------------
		public static CollectResult Create(CollectResultType resultType, int collectedAmount = 0)
		{
			if(_pool == null)
				_pool = new List<CollectResult>();

			CollectResult res = null;

			if(_pool.Count > 0)
			{
				res = _pool[0];
				_pool.RemoveAt(0);
			}
			else
			{
				res = new CollectResult();
			}

			res.ResultType		= resultType;
			res.CollectedAmount	= collectedAmount;

			return res;
		}

		public CollectResultType	ResultType		{ get; private set; }
		public int					CollectedAmount	{ get; private set; }

		//	-------------------------------------------------
		//	[IDisposable]
		//	-------------------------------------------------
		public void				Dispose()
		{
			// The constructor is private, so every instance comes from Create, and Create has
			// already built _pool by the time this runs.
			_pool.Add(this);
		}
	}
}
