/*
 * Starts the required AudioSource playing whenever PlaySound is called.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ShortSounds : MonoBehaviour
{
    public void PlaySound()
    {
        audio.Play();
    }
}
