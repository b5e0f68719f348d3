/*
 * Holds log rigidbodies and caches the object's CarEvacuation component at Start.
 */
using UnityEngine;

public class LogKostil : MonoBehaviour
{
    private CarEvacuation ce;
    public Rigidbody[] logs;

    private void FixedUpdate()
    {
    }

    private void Start()
    {
        this.ce = base.GetComponent<CarEvacuation>();
    }
}
