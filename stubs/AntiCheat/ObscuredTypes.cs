// Replacement for Anti-Cheat Toolkit's obscured types: values kept XOR-masked with a random key, plus a plain check copy.
using System;
using CodeStage.AntiCheat.Detectors;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	internal static class ObscuredKeys
	{
		static readonly Random random = new Random();

		internal static int Next()
		{
			lock (random) return random.Next(1, int.MaxValue);
		}
	}

	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>
	{
		int currentCryptoKey;
		int hiddenValue;
		int fakeValue;

		ObscuredInt(int value)
		{
			currentCryptoKey = ObscuredKeys.Next();
			hiddenValue = value ^ currentCryptoKey;
			fakeValue = value;
		}

		int InternalDecrypt()
		{
			int value = hiddenValue ^ currentCryptoKey;
			if (value != fakeValue) ObscuredCheatingDetector.ReportMismatch();
			return value;
		}

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.InternalDecrypt(); }
		public static ObscuredInt operator ++(ObscuredInt input) { return new ObscuredInt(input.InternalDecrypt() + 1); }
		public static ObscuredInt operator --(ObscuredInt input) { return new ObscuredInt(input.InternalDecrypt() - 1); }

		public bool Equals(ObscuredInt other) { return InternalDecrypt() == other.InternalDecrypt(); }
		public override bool Equals(object obj) { return obj is ObscuredInt && Equals((ObscuredInt)obj); }
		public override int GetHashCode() { return InternalDecrypt().GetHashCode(); }
		public override string ToString() { return InternalDecrypt().ToString(); }
		public string ToString(string format) { return InternalDecrypt().ToString(format); }
	}

	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>
	{
		int currentCryptoKey;
		int hiddenValue;
		float fakeValue;

		ObscuredFloat(float value)
		{
			currentCryptoKey = ObscuredKeys.Next();
			hiddenValue = BitConverter.SingleToInt32Bits(value) ^ currentCryptoKey;
			fakeValue = value;
		}

		float InternalDecrypt()
		{
			int bits = hiddenValue ^ currentCryptoKey;
			if (bits != BitConverter.SingleToInt32Bits(fakeValue)) ObscuredCheatingDetector.ReportMismatch();
			return BitConverter.Int32BitsToSingle(bits);
		}

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return value.InternalDecrypt(); }
		public static ObscuredFloat operator ++(ObscuredFloat input) { return new ObscuredFloat(input.InternalDecrypt() + 1f); }
		public static ObscuredFloat operator --(ObscuredFloat input) { return new ObscuredFloat(input.InternalDecrypt() - 1f); }

		public bool Equals(ObscuredFloat other) { return InternalDecrypt().Equals(other.InternalDecrypt()); }
		public override bool Equals(object obj) { return obj is ObscuredFloat && Equals((ObscuredFloat)obj); }
		public override int GetHashCode() { return InternalDecrypt().GetHashCode(); }
		public override string ToString() { return InternalDecrypt().ToString(); }
		public string ToString(string format) { return InternalDecrypt().ToString(format); }
	}

	[Serializable]
	public struct ObscuredBool : IEquatable<ObscuredBool>
	{
		int currentCryptoKey;
		int hiddenValue;
		bool fakeValue;

		ObscuredBool(bool value)
		{
			currentCryptoKey = ObscuredKeys.Next();
			hiddenValue = (value ? 1 : 0) ^ currentCryptoKey;
			fakeValue = value;
		}

		bool InternalDecrypt()
		{
			bool value = (hiddenValue ^ currentCryptoKey) != 0;
			if (value != fakeValue) ObscuredCheatingDetector.ReportMismatch();
			return value;
		}

		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
		public static implicit operator bool(ObscuredBool value) { return value.InternalDecrypt(); }

		public bool Equals(ObscuredBool other) { return InternalDecrypt() == other.InternalDecrypt(); }
		public override bool Equals(object obj) { return obj is ObscuredBool && Equals((ObscuredBool)obj); }
		public override int GetHashCode() { return InternalDecrypt().GetHashCode(); }
		public override string ToString() { return InternalDecrypt().ToString(); }
	}
}
