using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// プレハブごとにオブジェクトを使い回す
/// </summary>
public static class ObjectPool
{
	private static Dictionary<GameObject, List<GameObject>> pool = new Dictionary<GameObject, List<GameObject>>();

	/// <summary>
	/// An inactive pooled copy of the prefab is reused; otherwise a new copy is made and pooled.
	/// </summary>
	public static GameObject GetGameObject(GameObject prefab)
	{
		List<GameObject> list;
		if(!pool.TryGetValue(prefab, out list))
		{
			list = new List<GameObject>();
			pool.Add(prefab, list);
		}

		foreach(GameObject obj in list)
		{
			if(obj != null && !obj.activeSelf)
			{
				obj.SetActive(true);
				return obj;
			}
		}

		GameObject add = (GameObject)Object.Instantiate(prefab);
		add.SetActive(true);
		list.Add(add);
		return add;
	}

	/// <summary>
	/// A pooled object is put back inactive; one the pool never made is destroyed.
	/// </summary>
	public static void ReleaseGameObject(GameObject obj)
	{
		foreach(List<GameObject> list in pool.Values)
		{
			if(list.Contains(obj))
			{
				obj.SetActive(false);
				return;
			}
		}
		Object.Destroy(obj);
	}

	/// <summary>
	/// Drops the copies that a scene change destroyed.
	/// </summary>
	public static void PoolCheck()
	{
		foreach(List<GameObject> list in pool.Values)
		{
			list.RemoveAll(obj => obj == null);
		}
	}
}
