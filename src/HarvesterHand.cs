/*
 * Tracks one tree at a time per harvester hand through trigger events. A "Tree"-tagged collider
 * sets tree and treeCaptured when the hand is empty, and only that same tree's exit clears them.
 * Each change raises HandStateChanged, which must already have a subscriber.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class HarvesterHand : MonoBehaviour
{
    public bool treeCaptured;
    public System.Action HandStateChanged;
    public GameObject tree;

    private void OnTriggerEnter(Collider otherCollider)
    {
        // A hand that holds a tree keeps it while another tree passes through.
        if (otherCollider.tag == "Tree" && tree == null)
        {
            treeCaptured = true;
            tree = otherCollider.gameObject;
            HandStateChanged();
        }
    }

    private void OnTriggerExit(Collider otherCollider)
    {
        // Leaving trees other than the held one are ignored.
        if (otherCollider.tag == "Tree" && otherCollider.gameObject == tree)
        {
            treeCaptured = false;
            tree = null;
            HandStateChanged();
        }
    }
}
