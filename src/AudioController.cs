/*
 * Plays the first clip in clips whose name equals the given name as a one-shot on source; with no
 * match, nothing plays.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public AudioSource source;
    public List<AudioClip> clips;

    public void PlaySound(string name)
    {
        foreach (AudioClip clip in clips)
        {
            if (clip.name == name)
            {
                source.PlayOneShot(clip);
                return;
            }
        }
    }
}
