using System;
using UnityEngine;

/// <summary>
/// A bot car: it heads for the nearest node and drives on from node to node.
/// </summary>
public class CarAI : MonoBehaviour
{
    public event Action<CarAI> OnDestroy;
    public event Action<CarAI> OnDetached;
    public event Action<CarAI> OnAttached;

    /// <summary>
    /// BotController never recycles a car marked so, however far away it is.
    /// </summary>
    public bool dontDestroy;
    public float speed = 10f;

    GameObject[] nodes;
    int target = -1;

    /// <summary>
    /// Readies a car taken from the pool for its new spawn.
    /// </summary>
    public void Init()
    {
        nodes = BotController.Instance.nodes;
        target = -1;
        for (int i = 0; i < nodes.Length; i++)
        {
            if (target == -1 || DistanceTo(i) < DistanceTo(target))
            {
                target = i;
            }
        }
    }

    float DistanceTo(int node)
    {
        return Vector3.Distance(transform.position, nodes[node].transform.position);
    }

    void Update()
    {
        if (target == -1)
        {
            return;
        }
        transform.LookAt(nodes[target].transform);
        transform.position = Vector3.MoveTowards(transform.position, nodes[target].transform.position, speed * Time.deltaTime);
        if (DistanceTo(target) < 0.01f)
        {
            target = (target + 1) % nodes.Length;
        }
    }
}
