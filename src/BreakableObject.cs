/*
 * When a Player-tagged collider first enters its trigger, turns the object physical and knocks it
 * away from the player with destrucitonForce.
 */
using UnityEngine;

public class BreakableObject : MonoBehaviour
{
    public float destrucitonForce;

    bool blocked;
	// Use this for initialization
	void Start () {
        blocked = false;
	}
	
	void OnTriggerEnter(Collider other)
    {
		if (other.tag == "Player" && !blocked) 
		{
			// Set before adding the body, so later contacts do not add another Rigidbody.
			blocked = true;
			
			Rigidbody rb = gameObject.AddComponent<Rigidbody> ();

			rb.mass = 100;
			rb.angularDrag = 5;
			rb.isKinematic = false;
			rb.useGravity = true;

			rb.AddForce((transform.position - other.gameObject.transform.position).normalized * destrucitonForce, ForceMode.Impulse);
		}

	}

}
