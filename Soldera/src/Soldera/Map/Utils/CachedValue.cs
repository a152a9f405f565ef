using UnityEngine;

namespace SOLDERA.Map.Utils {
	/* 
	 * CachedValue is a class enabling you to create an object to easily handle cached value.
	 * This class works with up to three functions:
	 * - A function used to recompute the stored value when it is dirty.
	 * - A function called when the value is set, followed by an invalidation function.
	 * 
	 * To recompute the value on next access, set isDirty to true.
	 */
	public class CachedValue<T> : ICachedValue {
		/// <summary>
		/// The validation function recomputes the value, the update function writes a new value
		/// back to its source, and the invalidate function is called after each write.
		/// </summary>
		public delegate T ValidationFunction();
		public delegate void UpdateFunction(T value);
		public delegate void InvalidateFunction();

		private ValidationFunction _validationFunction = null;
		private UpdateFunction _updateFunction = null;
		InvalidateFunction _invalidate = null;

		private T _value;

		public CachedValue (T value, ValidationFunction validationFunction, InvalidateFunction invalidateFunction = null, UpdateFunction updateFunction = null) {
			_value = value;
			_validationFunction = validationFunction;
			_updateFunction = updateFunction;
			_invalidate = invalidateFunction;
		}
		
		/// <summary>
		/// Calls the validation function at once to get the starting value.
		/// </summary>
		public CachedValue(ValidationFunction validationFunction, InvalidateFunction invalidateFunction = null, UpdateFunction updateFunction = null) : this(validationFunction(), validationFunction, invalidateFunction, updateFunction) {
		}

		/// <summary>
		/// False at first, so the constructor value is served until someone marks it dirty.
		/// </summary>
		public bool isDirty {
			get;
			set;
		}

		public T value {
			get {
				if (isDirty) {
					_value = _validationFunction ();
					isDirty = false;
				}
				return _value;
			}
			// Without an update function a set only logs an error. Otherwise the value is written
			// out, then invalidated, and recomputed on the next read.
			set {
				if (_updateFunction != null) {
					_updateFunction (value);
					if (_invalidate != null) {
						_invalidate ();
					}
					isDirty = true;
				}
				else {
					Debug.LogError ("Cached value error: cannot update original value");
				}
			}
		}
	}
}
