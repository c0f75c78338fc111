// Replacement for PoolManager's SpawnPool: Spawn hands out a copy of the prefab (Instantiate), reusing a
// despawned copy of the same prefab when there is one; Despawn deactivates a spawned copy and takes it
// back under the pool, at once or after a delay.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnPool : MonoBehaviour
{
	class Instance
	{
		public Transform prefab;
		public Transform item;
		public bool spawned;
	}

	[System.NonSerialized] List<Instance> instances = new List<Instance>();

	public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
	{
		instances.RemoveAll(i => i.item == null);
		Instance inst = instances.Find(i => !i.spawned && i.prefab == prefab);
		if (inst == null)
		{
			inst = new Instance();
			inst.prefab = prefab;
			inst.item = (Transform)Instantiate(prefab, pos, rot);
			inst.item.parent = transform;
			instances.Add(inst);
		}
		else
		{
			inst.item.position = pos;
			inst.item.rotation = rot;
		}
		inst.spawned = true;
		inst.item.gameObject.SetActive(true);
		return inst.item;
	}

	public void Despawn(Transform instance)
	{
		Instance inst = instances.Find(i => i.spawned && i.item == instance);
		if (inst == null)
		{
			Debug.LogError("SpawnPool " + name + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
			return;
		}
		inst.spawned = false;
		instance.gameObject.SetActive(false);
		instance.parent = transform;
	}

	public void Despawn(Transform instance, float seconds)
	{
		StartCoroutine(DespawnLater(instance, seconds));
	}

	IEnumerator DespawnLater(Transform instance, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		Despawn(instance);
	}

	public void DespawnAll()
	{
		foreach (Instance inst in instances.ToArray())
			if (inst.spawned && inst.item != null) Despawn(inst.item);
	}
}
