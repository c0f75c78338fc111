// Replacement for the SimpleJSON library's JSONNode: the base of every node. A plain JSONNode is
// an absent value (missing key or JSON null): its Value is "", and indexing it by key gives another
// absent node, so chains like root["a"]["b"].Value never throw.
namespace SimpleJSON
{
	public class JSONNode
	{
		public virtual JSONNode this[string key]
		{
			get { return new JSONNode(); }
		}

		public virtual string Value
		{
			get { return string.Empty; }
		}

		public JSONArray AsArray
		{
			get { return this as JSONArray; }
		}

		public JSONClass AsObject
		{
			get { return this as JSONClass; }
		}
	}
}
