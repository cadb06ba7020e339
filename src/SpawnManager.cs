/*
 * Lazily created singleton that collects finished spawned objects into one list, deactivating each
 * and storing it at most once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 生成物的对象池：用完的拾取物隐藏后放回池里
/// </summary>
public class SpawnManager
{
    private static SpawnManager _instance;

    public static SpawnManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SpawnManager();
            }
            return _instance;
        }
    }

    public List<GameObject> pool = new List<GameObject>();

    /// <summary>
    /// 隐藏物体并放回池里
    /// </summary>
    public void AddObjectToPool(GameObject go)
    {
        go.SetActive(false);
        // The Contains check keeps an object returned twice from sitting in the list twice.
        if (!pool.Contains(go))
        {
            pool.Add(go);
        }
    }
}
