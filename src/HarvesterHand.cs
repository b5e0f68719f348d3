using UnityEngine;

[RequireComponent(typeof(Collider))]
public class HarvesterHand : MonoBehaviour
{
    public bool treeCaptured;
    public System.Action HandStateChanged;
    public GameObject tree;

    private void OnTriggerEnter(Collider otherCollider)
    {
        if (otherCollider.tag == "Tree")
        {
            treeCaptured = true;
            tree = otherCollider.gameObject;
            // Throws if no handler is subscribed; HarvesterHandHandler subscribes in Start.
            HandStateChanged();
        }
    }

    private void OnTriggerExit(Collider otherCollider)
    {
        if (otherCollider.tag == "Tree")
        {
            // Exit clears the hand even when a different tree leaves than the one held.
            treeCaptured = false;
            tree = null;
            HandStateChanged();
        }
    }
}
