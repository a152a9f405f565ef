using Com.NordeVo.Core.Event;

namespace Troops
{
	/// <summary>
	/// A configuration value, as it was when the configuration began and as it is now.
	/// </summary>
	public class TroopConfigPropComparator : EventDispatcher, ITroopConfigPropComparator
	{
		private int _oldValue;

		private int _newValue;

		public TroopConfigPropComparator(int oldValue)
		{
			_oldValue = oldValue;
			_newValue = oldValue;
		}

		public int NewValue
		{
			get
			{
				return _newValue;
			}
			set
			{
				_newValue = value;
			}
		}

		/// <summary>
		/// Example: 35 when the configuration began and 40 now gives 5.
		/// </summary>
		public int Diff
		{
			get
			{
				return _newValue - _oldValue;
			}
		}
	}
}
