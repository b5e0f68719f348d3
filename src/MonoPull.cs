using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The object pool: objects returned under a key are handed out again before new copies are made.
/// </summary>
public class MonoPull : MonoBehaviour
{
    public static MonoPull Instance;

    /// <summary>
    /// Pop makes copies of the prefab whose name is the key.
    /// </summary>
    public GameObject[] prefabs;

    Dictionary<string, Queue<GameObject>> returned;

    public void Init()
    {
        Instance = this;
        returned = new Dictionary<string, Queue<GameObject>>();
    }

    public GameObject Pop(string key)
    {
        Queue<GameObject> queue;
        GameObject obj = returned.TryGetValue(key, out queue) && queue.Count > 0 ? queue.Dequeue() : Instantiate(prefabs.First(prefab => prefab.name == key));
        obj.SetActive(true);
        return obj;
    }

    public void Return(GameObject obj, string key)
    {
        obj.SetActive(false);
        if (!returned.ContainsKey(key))
        {
            returned[key] = new Queue<GameObject>();
        }
        returned[key].Enqueue(obj);
    }
}
