using UnityEngine;

public class Tow : MonoBehaviour {

	public GameObject carToEvacuate;

	/// <summary>
	/// The field holds the last tagged collider that entered. It is cleared when that collider
	/// leaves.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "CarToEvacuate") {
			carToEvacuate = other.gameObject;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.tag == "CarToEvacuate" && other.gameObject == carToEvacuate) {
			carToEvacuate = null;
		}
	}
}
