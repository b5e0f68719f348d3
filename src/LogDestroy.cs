/*
 * Destroys its own GameObject as soon as this component is disabled.
 */
using UnityEngine;

public class LogDestroy : MonoBehaviour
{
    private void OnDisable()
    {
        Destroy(base.gameObject);
    }
}
