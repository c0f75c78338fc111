// Replacement for the NGUI inventory example's InvDatabase: a component holding item kinds; every enabled
// database is in `list`, and FindByID looks an id up across them.
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
	static readonly List<InvDatabase> enabledDatabases = new List<InvDatabase>();

	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvDatabase[] list
	{
		get
		{
			enabledDatabases.RemoveAll(d => d == null);
			return enabledDatabases.ToArray();
		}
	}

	void OnEnable() { enabledDatabases.Add(this); }
	void OnDisable() { enabledDatabases.Remove(this); }

	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items)
				if (item.id == id) return item;
		return null;
	}
}
