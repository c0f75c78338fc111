// Replacement for the SimpleJSON library's JSONArray: a JSON array, items by index.
using System.Collections.Generic;

namespace SimpleJSON
{
	public class JSONArray : JSONNode
	{
		private readonly List<JSONNode> items = new List<JSONNode>();

		internal void Add(JSONNode node)
		{
			items.Add(node);
		}

		public JSONNode this[int index]
		{
			get { return index >= 0 && index < items.Count ? items[index] : new JSONNode(); }
		}

		public int Count
		{
			get { return items.Count; }
		}
	}
}
