// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredString (library not present): a reference
// type holding a string, converting to and from string (null stays null) and compared by value.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public sealed class ObscuredString
	{
		private readonly string value;

		private ObscuredString(string value)
		{
			this.value = value;
		}

		public static implicit operator ObscuredString(string value)
		{
			return value == null ? null : new ObscuredString(value);
		}

		public static implicit operator string(ObscuredString obscured)
		{
			return ReferenceEquals(obscured, null) ? null : obscured.value;
		}

		public static bool operator ==(ObscuredString a, ObscuredString b)
		{
			return string.Equals((string)a, (string)b);
		}

		public static bool operator !=(ObscuredString a, ObscuredString b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			ObscuredString other = obj as ObscuredString;
			return !ReferenceEquals(other, null) && value == other.value;
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public override string ToString()
		{
			return value;
		}
	}
}
