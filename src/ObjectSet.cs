using UnityEngine;

/// <summary>
/// The objects a task switches on or off; nothing reads them.
/// </summary>
public class ObjectSet : MonoBehaviour
{
}
