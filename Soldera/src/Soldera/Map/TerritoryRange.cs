/*
 * Tracks territory ids with an influence value for each, keeping the id count and the influence
 * total in step as other ranges are merged in.
 */
using System;
using System.Collections.Generic;

namespace SOLDERA.Map
{
	public class TerritoryRange :IDisposable, ITerritoryRange
	{
		int count;
		int influenceCount;
		Dictionary<long, int> idsAndInfluence = new Dictionary<long, int>();

		public TerritoryRange (Dictionary<long, int> i_idsAndInfluence)
		{
			// A null argument keeps the empty dictionary; otherwise the passed dictionary itself
			// is stored, and Merge later changes it.
			if(i_idsAndInfluence != null){
				idsAndInfluence = i_idsAndInfluence;
			}
			foreach(KeyValuePair<long, int> idAndInfluence in idsAndInfluence){
				influenceCount += idAndInfluence.Value;
			}
			count = idsAndInfluence.Count;
		}

		/// <summary>
		/// New ids are added. For an existing id, say 5→3 merged with 5→4, replacing gives 4 and
		/// raises the total by 1, while additiveInfluence gives 7 and raises it by 4.
		/// </summary>
		public void Merge(ITerritoryRange i_toMerge, bool additiveInfluence = false){

			if(i_toMerge == null){
				return;
			}

			foreach(KeyValuePair<long, int> idAndInfluence in i_toMerge.IdsAndInfluence){
				long id = idAndInfluence.Key;
				int influence = idAndInfluence.Value;

				if(!idsAndInfluence.ContainsKey(id)){
					idsAndInfluence.Add(id, influence);
					influenceCount += influence;
					count ++;
				}
				else{
					if(!additiveInfluence){
						influenceCount -= idsAndInfluence[id];
						idsAndInfluence[id] = influence;
						influenceCount += influence;
					}else{
						idsAndInfluence[id] += influence;
						influenceCount += influence;
					}
				}
			}
		}

		public Dictionary<long, int> IdsAndInfluence {
			get {
				return idsAndInfluence;
			}
		}
		public int Count{
			get{
				return count;
			}
		}
		public int InfluenceCount{
			get{
				return influenceCount;
			}
		}

		/// <summary>
		/// Clears the map; when it came from the constructor, that is the caller's dictionary.
		/// </summary>
		public virtual void Dispose(){
			idsAndInfluence.Clear();
		}
	}
}
