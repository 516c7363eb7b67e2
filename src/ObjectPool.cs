/*
 * Keeps one shared pool of deactivated GameObjects keyed by name. A request takes a stored
 * instance when one is available. Otherwise it instantiates a prefab loaded from Resources under
 * "Prefabs/" and caches that prefab. Recycled objects are deactivated and filed under their
 * current name.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool
{
    private static ObjectPool instance;
    private Dictionary<string, List<GameObject>> pool;
    private Dictionary<string, GameObject> prefabs;

    private ObjectPool()
    {
        pool = new Dictionary<string, List<GameObject>>();
        prefabs = new Dictionary<string, GameObject>();
    }

    public static ObjectPool GetInstance()
    {
        if (instance == null)
        {
            instance = new ObjectPool();
        }
        return instance;
    }

    public GameObject GetObj(string objName)
    {
        GameObject obj = null;
        if (pool.ContainsKey(objName) && pool[objName].Count > 0)
        {
            obj = pool[objName][0];
            obj.SetActive(true);
            // Removing the handed-out object from its list keeps the same instance from being
            // given out twice.
            pool[objName].Remove(obj);
            return obj;
        }

        GameObject p = null;
        if (prefabs.ContainsKey(objName))
        {
            p = prefabs[objName];
        }
        else
        {
            p = Resources.Load<GameObject>("Prefabs/" + objName);
            prefabs.Add(objName, p);
        }

        obj = GameObject.Instantiate(p);
        // Naming the clone after the key replaces Unity's "(Clone)" suffix, so RecycleObj files it
        // back under the key it was requested with.
        obj.name = objName;
        return obj;
    }

    public void RecycleObj(GameObject obj)
    {
        obj.SetActive(false);
        if (pool.ContainsKey(obj.name))
        {
            pool[obj.name].Add(obj);
        }
        else
        {
            pool.Add(obj.name, new List<GameObject>() { obj });
        }
    }
}
