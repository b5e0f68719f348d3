/*
 * Sounds the horn while the pointer is held on this element. Pointer down and up set a flag, and
 * Update starts the AudioSource from this object whenever the flag is set and it is not already
 * playing, so a finished clip restarts. Otherwise Update stops it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Plays the horn sound while the button is held
/// </summary>
public class HornButton : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    private Button
     hornBtn;
    private AudioSource hornSound;
    private bool playSound;

    void OnEnable()
    {
        playSound = false;
        hornSound = GetComponent<AudioSource>();
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        playSound = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        playSound = false;
    }

    void Update()
    {
        if (playSound)
        {
            if (!hornSound.isPlaying)
            {
                hornSound.Play();
            }
        }
        else
        {
            // Called every frame while the horn is not held.
            hornSound.Stop();
        }
    }
}
