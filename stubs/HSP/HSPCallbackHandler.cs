// Stand-in for the HSP SDK's NE.Hsp.HSPCallbackHandler (not in the tree): keeps the callback of
// each request under a number that travels with the request to the platform and comes back first
// in its reply.
using System.Collections.Generic;

namespace NE.Hsp
{
	public static class HSPCallbackHandler
	{
		static readonly Dictionary<int, object> callbacks = new Dictionary<int, object>();
		static int nextKey = 1;

		public static int RegisterCallback(object callback)
		{
			int key = nextKey++;
			callbacks[key] = callback;
			return key;
		}

		/// <summary>
		/// Null when nothing is registered under the key.
		/// </summary>
		public static object GetCallback(int key)
		{
			object callback;
			callbacks.TryGetValue(key, out callback);
			return callback;
		}

		public static void UnregisterCallback(int key)
		{
			callbacks.Remove(key);
		}
	}
}
