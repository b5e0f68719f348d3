/*
 * Damps sudden velocity jumps on a rigidbody and, for a trailer, stops its rotation while the
 * towing car stands still. A coroutine started on enable compares a velocity sampled one physics
 * step earlier with the velocity kept from the previous pass. Each pass spans two physics steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimberTruckKostilBody : MonoBehaviour {
    public Rigidbody SelfRigidbody;

    public bool isTrailer;
    public Rigidbody carRigidbody;

    public Vector3 curentVelosVector3 = new Vector3();
    public Vector3 oldVelosVector3 = new Vector3();

    /// <summary>
    /// Threshold on the distance between the two velocity vectors; jumps up to twice this value are
    /// scaled once by downChange, larger ones by its square.
    /// </summary>
    public float RangeLimitChange = 0.5f;

    public float downChange = 0.9f;

    void OnEnable()
    {
        StartCoroutine(updte());
    }

    // OnEnable starts the loop again.
    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator updte()
    {
        while (true)
        {
            curentVelosVector3 = SelfRigidbody.velocity;

            yield return new WaitForFixedUpdate();

            float distansDelta = Vector3.Distance(oldVelosVector3, curentVelosVector3);
            // With limit 0.5 and downChange 0.9, a stored (10,0,0) against a sample (10.7,0,0)
            // gives 0.7, so velocity becomes (9,0,0); a sample (11.2,0,0) gives 1.2 and (8.1,0,0).
            if (distansDelta > RangeLimitChange)
            {
                if (distansDelta < RangeLimitChange * 2)
                    SelfRigidbody.velocity = new Vector3(oldVelosVector3.x * downChange, oldVelosVector3.y * downChange, oldVelosVector3.z * downChange);
                else
                    SelfRigidbody.velocity = new Vector3(oldVelosVector3.x * downChange * downChange, oldVelosVector3.y * downChange * downChange, oldVelosVector3.z * downChange * downChange);
            }

            // Stored after any damping, so the next pass compares against the corrected velocity.
            oldVelosVector3 = SelfRigidbody.velocity;

            // A trailer stops rotating while the towing car's forward velocity, in the car's own
            // frame and rounded to two decimals, is zero. For example, 0.004 rounds to 0.00.
            if (isTrailer && carRigidbody != null && System.Math.Round(carRigidbody.transform.InverseTransformDirection(carRigidbody.velocity).z, 2) == 0)
            {
                SelfRigidbody.angularVelocity = Vector3.zero;
                SelfRigidbody.freezeRotation = true;
            }

            else
            {
                // Any body that is not a stopped trailer has freezeRotation cleared on every pass.
                SelfRigidbody.freezeRotation = false;
            }
            yield return new WaitForFixedUpdate();
        }
    }
}
