// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredInt (library not present): an int field type
// that holds its value, converts to and from int and counts up and down.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt
	{
		private int value;

		private ObscuredInt(int value)
		{
			this.value = value;
		}

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt obscured)
		{
			return obscured.value;
		}

		public static ObscuredInt operator ++(ObscuredInt obscured)
		{
			return new ObscuredInt(obscured.value + 1);
		}

		public static ObscuredInt operator --(ObscuredInt obscured)
		{
			return new ObscuredInt(obscured.value - 1);
		}

		public override string ToString()
		{
			return value.ToString();
		}

		public string ToString(string format)
		{
			return value.ToString(format);
		}
	}
}
