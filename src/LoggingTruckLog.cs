/*
 * Sets the rigidbody's sleep threshold to 0.1 at Start; the body may sleep once its
 * mass-normalized energy falls below that.
 */
using UnityEngine;

public class LoggingTruckLog : MonoBehaviour
{
    private Rigidbody rigid;

    private void Start()
    {
        this.rigid = base.GetComponent<Rigidbody>();
        this.rigid.sleepThreshold = 0.1f;
    }

    private void Update()
    {
    }
}
