/*
 * Plays named clips from Resources as one-shot sounds through an AudioSource that it makes when
 * constructed.
 */
using UnityEngine;

public class SoundManager
{
    AudioSource audioSource = new GameObject("soundManager").AddComponent<AudioSource>();

    public void playSound(string name)
    {
        audioSource.PlayOneShot(Resources.Load<AudioClip>(name));
    }
}
