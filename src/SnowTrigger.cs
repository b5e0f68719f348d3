/*
 * Flags the game manager's inDirt state while a Player-tagged collider is inside this trigger,
 * setting it on enter and stay and clearing it on exit.
 */
using UnityEngine;

public class SnowTrigger : MonoBehaviour {

	private void OnTriggerEnter (Collider other) {
	
		if (other.tag == "Player")
        {
            GameManager.instance.inDirt = true;
        }
		 
	}

	private void OnTriggerStay(Collider other)
	{
		if (other.tag == "Player") 
        {
            GameManager.instance.inDirt = true;
        }
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
        {
            GameManager.instance.inDirt = false;
        }
	}

}
