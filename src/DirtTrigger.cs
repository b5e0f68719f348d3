/*
 * Keeps GameManager's shared inDirt flag true while a Player-tagged collider is inside this
 * trigger, and clears it on exit.
 */
using UnityEngine;

public class DirtTrigger : MonoBehaviour {

	private void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			GameManager.instance.inDirt = true;
		}
	}

	/// <summary>
	/// Setting the flag again every physics step restores it if another zone's exit cleared it
	/// while the player is still inside this one.
	/// </summary>
	private void OnTriggerStay(Collider other)
	{
		if(other.tag == "Player")
		{
			GameManager.instance.inDirt = true;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			GameManager.instance.inDirt = false;
		}
	}
}
