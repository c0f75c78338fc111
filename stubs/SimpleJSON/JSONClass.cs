// Replacement for the SimpleJSON library's JSONClass: a JSON object, members by key.
using System.Collections.Generic;

namespace SimpleJSON
{
	public class JSONClass : JSONNode
	{
		private readonly Dictionary<string, JSONNode> members = new Dictionary<string, JSONNode>();

		internal void Set(string key, JSONNode node)
		{
			members[key] = node;
		}

		public override JSONNode this[string key]
		{
			get
			{
				JSONNode node;
				return members.TryGetValue(key, out node) ? node : new JSONNode();
			}
		}
	}
}
