/*
 * Cargo-tagged colliders that enter the trigger are parented here so they move with it, and
 * leaving moves them under the player's parent.
 */
using UnityEngine;

public class LogTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Cargo")
        {
            other.transform.parent = base.transform;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Cargo")
        {
            other.transform.parent = GameManager.instance.playerTransform.parent;
        }
    }
}
