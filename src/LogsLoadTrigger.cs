/*
 * Adds an AudioSource at Start and plays fallSound on it at volume 0.1 whenever a Cargo-tagged
 * collider enters the trigger.
 */
using UnityEngine;

public class LogsLoadTrigger : MonoBehaviour
{
    public AudioClip fallSound;
    private AudioSource source;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Cargo")
        {
            this.source.PlayOneShot(this.fallSound, 0.1f);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Cargo")
        {
        }
    }

    private void Start()
    {
        this.source = base.gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
    }
}
