// Stand-in for the PoolManager plug-in (PoolManager.Pools[name] -> SpawnPool with Spawn/Despawn), pools made on demand.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
	public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

public class SpawnPoolsDict
{
	private Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

	public SpawnPool this[string poolName]
	{
		get
		{
			SpawnPool pool;
			if (!pools.TryGetValue(poolName, out pool))
			{
				pool = new SpawnPool();
				pools[poolName] = pool;
			}
			return pool;
		}
	}
}

public class SpawnPool
{
	// despawned instances ready for reuse, per prefab
	private Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();
	// the prefab each spawned instance came from
	private Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

	/// <summary>
	/// Reuses a despawned instance of the prefab (placed, then activated, so OnEnable runs) or instantiates a new one.
	/// Instances destroyed meanwhile (e.g. by a scene load) are dropped.
	/// </summary>
	public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
	{
		List<Transform> list;
		if (despawned.TryGetValue(prefab, out list))
		{
			list.RemoveAll(t => t == null);
			if (list.Count > 0)
			{
				Transform inst = list[list.Count - 1];
				list.RemoveAt(list.Count - 1);
				inst.position = pos;
				inst.rotation = rot;
				inst.gameObject.SetActive(true);
				return inst;
			}
		}

		List<Transform> gone = new List<Transform>();
		foreach (Transform t in prefabOf.Keys)
			if (t == null)
				gone.Add(t);
		foreach (Transform t in gone)
			prefabOf.Remove(t);

		Transform created = (Transform)Object.Instantiate(prefab, pos, rot);
		prefabOf[created] = prefab;
		return created;
	}

	/// <summary>
	/// Deactivates the instance (OnDisable runs) and keeps it for the next Spawn of its prefab.
	/// </summary>
	public void Despawn(Transform instance)
	{
		instance.gameObject.SetActive(false);

		Transform prefab;
		if (!prefabOf.TryGetValue(instance, out prefab))
			return;

		List<Transform> list;
		if (!despawned.TryGetValue(prefab, out list))
		{
			list = new List<Transform>();
			despawned[prefab] = list;
		}
		if (!list.Contains(instance))
			list.Add(instance);
	}
}
