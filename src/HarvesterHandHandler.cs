/*
 * Combines the states of all hands. When every hand holds a tree, the tree in hand 0 gets a
 * Rigidbody and is parented to hand 0 so it moves with the harvester. When any hand lets go, the
 * held body drops into treesContainer under gravity. Names containing "Log" enable the saw button.
 * A saw press re-checks the state during a 0.5 s window, in which a tree without a Rigidbody gets
 * one.
 */
using UnityEngine;
using UnityEngine.UI;

public class HarvesterHandHandler : MonoBehaviour
{
    public HarvesterHand[] hands;
    public Rigidbody treeRigidbody;
    public Button buttonSaw;
    public Transform treesContainer;
    
    /// <summary>
    /// True for 0.5 s after a saw press. GetTreeRigidbody adds a Rigidbody only while this is set.
    /// </summary>
    bool buttonSawClicked;

    private void Start()
    {
        for (int i = 0; i < hands.Length; i++)
        {
            hands[i].HandStateChanged += ChangeTreeState;
        }
    }

    void ChangeTreeState()
    {
        if (hands == null || hands[0] == null)
        {
            Debug.LogError("No harvester hands was determined");
        }
        int capturedTrees = 0;
        for (int i = 0; i < hands.Length; i++)
        {
            if (hands[i].treeCaptured)
            {
                capturedTrees++;
            }
        }
        // For example, with two hands and only one gripping, 1 < 2, so any held body is released.
        if (capturedTrees < hands.Length)
        {
            if (treeRigidbody != null)
            {
                treeRigidbody.isKinematic = false;
                treeRigidbody.useGravity = true;
                treeRigidbody.angularDrag = 1;
                treeRigidbody.transform.SetParent(treesContainer);
                treeRigidbody = null;
            }
            buttonSaw.interactable = false;
        }
        else
        {
            treeRigidbody = GetTreeRigidbody();
            // Checks the name of hand 0's tree, so a tree already renamed "Cargo" no longer
            // enables the saw.
            if (hands[0].tree && hands[0].tree.gameObject.name.Contains("Log"))
            {
                buttonSaw.interactable = true;
            }
            if (treeRigidbody != null && treeRigidbody.gameObject.name.Contains("Log"))
            {
                if (buttonSawClicked)
                {
                    // Hides every sibling under the log's parent that is not tagged "Tree".
                    for (int i = 0; i < treeRigidbody.gameObject.transform.parent.childCount; i++)
                    {
                        GameObject heap = treeRigidbody.gameObject.transform.parent.GetChild(i).gameObject;
                        if (heap.tag != "Tree")
                        {
                            heap.SetActive(false);
                        }
                    }
                    buttonSawClicked = false;
                }
                treeRigidbody.gameObject.transform.SetParent(hands[0].transform);
                // The rename makes later passes skip the "Log" branch.
                treeRigidbody.gameObject.name = "Cargo";
            }
            else
            {
                if (treeRigidbody == null)
                {
                    return;
                }
                treeRigidbody.gameObject.transform.SetParent(hands[0].transform);
            }
        }
    }

    Rigidbody GetTreeRigidbody()
    {
        // Also stores the result in the field. With no Rigidbody and no saw press it returns null,
        // and the tree is left where it is.
        treeRigidbody = hands[0].tree.GetComponent<Rigidbody>();

        if (treeRigidbody == null && buttonSawClicked)
        {
            AudioManager.instance.PlaySawClip();
            hands[0].tree.GetComponent<MeshRenderer>().enabled = true;
            treeRigidbody = hands[0].tree.AddComponent<Rigidbody>();
        }

        if (treeRigidbody == null)
        {
            return null;
        }

        // A held tree has no gravity and high angular drag. On release, gravity comes back and the
        // drag drops to 1.
        treeRigidbody.isKinematic = false;
        treeRigidbody.useGravity = false;
        treeRigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        treeRigidbody.interpolation = RigidbodyInterpolation.Extrapolate;
        treeRigidbody.angularDrag = 7;
        treeRigidbody.mass = 50;
        treeRigidbody.gameObject.SetActive(true);
        return treeRigidbody;
    }

    void SoundFall()
    {
        AudioManager.instance.PlayLogFallClip();
    }

    public void ButtonSawClicked()
    {
        buttonSawClicked = true;
        ChangeTreeState();
        // Uses Invoke, which runs on scaled time, so the window stays open longer while timeScale
        // is 0.
        Invoke("ButtonClickInactive", 0.5f);
    }

    void ButtonClickInactive()
    {
        buttonSawClicked = false;
    }
}
