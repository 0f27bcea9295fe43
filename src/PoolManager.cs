/*
 * Object pool for one prefab. Awake creates amount copies as children of this object and stores
 * each one inactive. GetFromPool hands out the oldest stored object, or makes a new child when the
 * pool is empty. ReturnToPool resets an object, deactivates it and stores it again.
 */
using System.Collections.Generic;
using UnityEngine;


public class PoolManager : MonoBehaviour
{
    public GameObject prefab;
    public int amount = 15;

    private List<GameObject> pool = new List<GameObject>();

    void Awake()
    {
        CreatePool();
    }

    private void CreatePool()
    {
        for (int i = 0; i < amount; ++i)
        {
            GameObject newGo = Instantiate(prefab);
            newGo.transform.parent = transform;
            ReturnToPool(newGo);
        }
    }

    public GameObject GetFromPool()
    {
        if (pool.Count > 0)
        {
            GameObject newGo = pool[0];
            pool.RemoveAt(0);
            // A pooled object comes back still inactive, and the caller activates it.
            return newGo;
        }

        GameObject go = Instantiate(prefab);
        go.transform.parent = transform;
        return go;
    }

    public void ReturnToPool(GameObject go)
    {
        // UI objects get their scale reset, and other objects are moved to the origin.
        if (go.GetComponent<RectTransform>() != null)
        {
            go.GetComponent<RectTransform>().localScale = Vector3.one;
        }
        else
        {
            go.transform.position = Vector3.zero;
        }
        go.SetActive(false);
        pool.Add(go);
    }
}
