using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour {
    public AudioSource source;
    /// <summary>
    /// Static, so the clip table outlives this component and is shared by every AudioManager
    /// instance.
    /// </summary>
    static Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();
    public AudioClip[] clips; //add clips to your sound manager using this array
    public static AudioManager instance = null;
    public AudioSource sawSource;
    public AudioSource logFallSource;
    static AudioClip currentClip = null;
    // Use this for initialization
    void Start () {
        instance = this;
        foreach(AudioClip clip in clips)
        {
            // Skips clips whose name is already registered, since Dictionary.Add throws on a
            // duplicate key, for example when Start runs again after a scene reload.
            if (!sounds.ContainsKey(clip.name))
                {

                sounds.Add(clip.name, clip); //creating dictionary of all clips

            }
            
        }
    }
    public void PlaySound(string sound)
    {
        // The request is dropped, not queued, while the main source is already playing.
        if (!source.isPlaying)
        {
            instance.source.volume = 1;
            sounds.TryGetValue(sound, out currentClip); //getting the desired clip
            instance.source.PlayOneShot(currentClip); // playing the desired clip
        }
    }

    public void PlaySoundClip(string sound, bool loop)
    {
			// Replaces whatever clip the main source was playing; an unknown name leaves
			// currentClip null.
			source.loop = loop;
        sounds.TryGetValue(sound, out currentClip); //getting the desired clip
        source.clip = currentClip;
        source.Play();
    }

    public void StopSoundClip()
    {
        source.loop = false;
        source.Stop();
    }

    public void PlaySawClip()
    {
        sawSource.Play();
    }

    public void PlayLogFallClip()
    {
        logFallSource.Play();
    }
}
