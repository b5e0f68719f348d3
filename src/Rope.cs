/*
 * Draws a straight line between two transforms with the required LineRenderer, refreshing both end
 * points every frame and hiding the line whenever they are more than 5 units apart.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class Rope : MonoBehaviour {

	public Transform startPosition;
	public Transform endPosition;
    [HideInInspector]
	public LineRenderer lr;
	private Vector3[] positions;
	public float width = 0.05f;

	void Start () {
		
		positions = new Vector3[] { startPosition.position, endPosition.position };

		lr = GetComponent<LineRenderer>();
		lr.SetPositions(positions);
		lr.SetWidth(width, width);
	}

	void Update () {
		positions = new Vector3[] { startPosition.position, endPosition.position };
		lr.SetPositions(positions);
		if (Vector3.Distance(startPosition.position, endPosition.position) > 5) {
			lr.enabled = false;
		} else {
			lr.enabled = true;
		}
	}
}
