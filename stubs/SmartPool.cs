// Small working replacement for SmartPool: Spawn reuses a despawned copy of the prefab (its
// OnEnable runs again) or instantiates a new one; Despawn deactivates it.
using System.Collections.Generic;
using UnityEngine;

public static class SmartPool
{
	static Dictionary<GameObject, List<GameObject>> pool = new Dictionary<GameObject, List<GameObject>>();

	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		if (!pool.TryGetValue(prefab, out var list)) pool[prefab] = list = new List<GameObject>();
		list.RemoveAll(o => o.destroyed);
		var go = list.Find(o => !o.activeSelf);
		if (go == null)
		{
			list.Add(go = Object.Instantiate(prefab, position, rotation));
			return go;
		}
		go.transform.position = position;
		go.SetActive(true);
		return go;
	}

	public static void Despawn(GameObject go)
	{
		go.SetActive(false);
	}
}
