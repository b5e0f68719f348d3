/*
 * Holds a spawn position and rotation set in the inspector.
 */
using UnityEngine;

public class LogsSpawnPoint : MonoBehaviour
{
    public Vector3 spawnPos;
    public Vector3 spawnRot;
}
