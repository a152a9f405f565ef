/*
 * Holds the id, list index and data object that the list container gives one row. Reset clears
 * only the data and leaves the id and index as they were.
 */
using UnityEngine;

namespace SOLDERA.Map {
	public class UIScrollViewContainerChild : MonoBehaviour {

		private long id;
		private int index;
		private object data;

		public virtual long GetID() {
			return this.id;
		}

		public virtual void SetID(long id) {
			this.id = id;
		}

		public virtual int GetIndex() {
			return this.index;
		}

		public virtual void SetIndex(int index) {
			this.index = index;
		}

		public virtual object GetData() {
			return this.data;
		}

		public virtual void SetData(object data) {
			this.data = data;
		}

		public virtual void Reset() {
			this.data = null;
		}

	}
	
}
