/*
 * Empty behaviour; its Start and Update do nothing.
 */
using UnityEngine;

public class AutoHide : MonoBehaviour {
	void Start () {
		
	}
	
	void Update () {
		
	}
}
