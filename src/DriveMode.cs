/*
 * Component holding a playerCarGO reference that can be assigned in the Inspector.
 */
using UnityEngine;

public class DriveMode : MonoBehaviour {

	public GameObject playerCarGO;

	private void OnEnable()
	{
	}
}
