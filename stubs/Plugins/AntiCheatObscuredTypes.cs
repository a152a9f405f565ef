// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredInt / ObscuredFloat: the value is kept XOR-masked with a per-instance key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// An int that is never held in plain form: it is stored XOR-ed with a random key of its own.
	/// The default value (key 0, hidden 0) reads as 0.
	/// </summary>
	public struct ObscuredInt
	{
		private int _cryptoKey;
		private int _hiddenValue;

		private ObscuredInt(int value) {
			_cryptoKey = Random.Shared.Next();
			_hiddenValue = value ^ _cryptoKey;
		}

		/// <summary>
		/// Masks the same value again with a new key, so the bytes in memory change.
		/// </summary>
		public void RandomizeCryptoKey() {
			this = new ObscuredInt(this);
		}

		public static implicit operator ObscuredInt(int value) {
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt value) {
			return value._hiddenValue ^ value._cryptoKey;
		}

		public override bool Equals(object obj) {
			return obj is ObscuredInt && (int)this == (int)(ObscuredInt)obj;
		}

		public override int GetHashCode() {
			return ((int)this).GetHashCode();
		}

		public override string ToString() {
			return ((int)this).ToString();
		}
	}

	/// <summary>
	/// A float kept as its bit pattern XOR-ed with a random key of its own. The default reads as 0.
	/// </summary>
	public struct ObscuredFloat
	{
		private int _cryptoKey;
		private int _hiddenValue;

		private ObscuredFloat(float value) {
			_cryptoKey = Random.Shared.Next();
			_hiddenValue = BitConverter.SingleToInt32Bits(value) ^ _cryptoKey;
		}

		public void RandomizeCryptoKey() {
			this = new ObscuredFloat(this);
		}

		public static implicit operator ObscuredFloat(float value) {
			return new ObscuredFloat(value);
		}

		public static implicit operator float(ObscuredFloat value) {
			return BitConverter.Int32BitsToSingle(value._hiddenValue ^ value._cryptoKey);
		}
	}
}
