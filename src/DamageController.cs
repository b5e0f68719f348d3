using UnityEngine;

/// <summary>
/// Held by TaskController; nothing reads it.
/// </summary>
public class DamageController : MonoBehaviour
{
}
