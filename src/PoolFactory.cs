using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Pool of copies of one prefab, made under this factory; an inactive copy is free for reuse.
/// </summary>
public abstract class PoolFactory<T> : MonoBehaviour where T : Component
{
    [SerializeField] private T prefab;
    private readonly List<T> pool = new List<T>();

    /// <summary>
    /// Returns a free copy, or a new one when all are in use, already activated.
    /// </summary>
    public T GetInstance()
    {
        T instance = pool.FirstOrDefault(item => !item.gameObject.activeSelf);
        if (instance == null)
        {
            instance = Instantiate(prefab, transform);
            pool.Add(instance);
        }

        instance.gameObject.SetActive(true);
        return instance;
    }

    public List<GameObject> GetAllActive()
    {
        return pool.Where(item => item.gameObject.activeSelf).Select(item => item.gameObject).ToList();
    }
}
