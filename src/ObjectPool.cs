using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools of inactive copies, one pool a prefab. The pools live on a hidden object of the scene, so
/// a scene load starts with none. A copy made for a pool goes back to it when recycled; one spawned
/// from a prefab with no pool is destroyed instead.
/// </summary>
public class ObjectPool : MonoBehaviour
{
	private static ObjectPool instance;

	private Dictionary<Component, List<GameObject>> pooledObjects = new Dictionary<Component, List<GameObject>>();
	private Dictionary<GameObject, Component> prefabOfCopy = new Dictionary<GameObject, Component>();

	private static ObjectPool Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new GameObject("ObjectPool").AddComponent<ObjectPool>();
			}
			return instance;
		}
	}

	public static void CreatePool<T>(T prefab) where T : Component
	{
		CreatePool(prefab, 0);
	}

	/// <summary>
	/// Makes the prefab's pool with size inactive copies; a prefab that has a pool keeps it.
	/// </summary>
	public static void CreatePool<T>(T prefab, int size) where T : Component
	{
		if(Instance.pooledObjects.ContainsKey(prefab))
		{
			return;
		}
		List<GameObject> list = new List<GameObject>();
		Instance.pooledObjects.Add(prefab, list);
		for(int i = 0; i < size; i++)
		{
			GameObject copy = (GameObject)Object.Instantiate(prefab.gameObject);
			copy.SetActive(false);
			Instance.prefabOfCopy.Add(copy, prefab);
			list.Add(copy);
		}
	}

	public static T Spawn<T>(T prefab) where T : Component
	{
		return Spawn(prefab, Vector3.zero, Quaternion.identity);
	}

	public static T Spawn<T>(T prefab, Vector3 position) where T : Component
	{
		return Spawn(prefab, position, Quaternion.identity);
	}

	/// <summary>
	/// Takes a waiting copy from the prefab's pool, or makes one, then places and activates it.
	/// </summary>
	public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
	{
		GameObject copy = null;
		List<GameObject> list;
		if(Instance.pooledObjects.TryGetValue(prefab, out list))
		{
			while(copy == null && list.Count > 0)
			{
				copy = list[0];
				list.RemoveAt(0);
			}
			if(copy == null)
			{
				copy = (GameObject)Object.Instantiate(prefab.gameObject);
				Instance.prefabOfCopy.Add(copy, prefab);
			}
		}
		else
		{
			copy = (GameObject)Object.Instantiate(prefab.gameObject);
		}
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		copy.SetActive(true);
		return copy.GetComponent<T>();
	}

	/// <summary>
	/// Deactivates a pooled copy and puts it back in its pool (once); destroys any other object.
	/// </summary>
	public static void Recycle<T>(T obj) where T : Component
	{
		GameObject copy = obj.gameObject;
		Component prefab;
		if(Instance.prefabOfCopy.TryGetValue(copy, out prefab))
		{
			copy.SetActive(false);
			List<GameObject> list = Instance.pooledObjects[prefab];
			if(!list.Contains(copy))
			{
				list.Add(copy);
			}
		}
		else
		{
			Object.Destroy(copy);
		}
	}

	/// <summary>
	/// The number of copies waiting in the prefab's pool.
	/// </summary>
	public static int Count<T>(T prefab) where T : Component
	{
		List<GameObject> list;
		if(Instance.pooledObjects.TryGetValue(prefab, out list))
		{
			return list.Count;
		}
		return 0;
	}
}
