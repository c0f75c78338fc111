// Replacement for the SimpleJSON library's value node (string, number or true/false): holds the
// value as text.
namespace SimpleJSON
{
	internal sealed class JSONValue : JSONNode
	{
		private readonly string value;

		internal JSONValue(string value)
		{
			this.value = value;
		}

		public override string Value
		{
			get { return value; }
		}
	}
}
