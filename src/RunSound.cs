/*
 * Drives a looping run sound on the required AudioSource: one call starts it, mute flags silence
 * it without stopping it, and EnableRunSound, run as a coroutine, mutes it for the given seconds.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class RunSound : MonoBehaviour
{
    public void PlayRunSound()
    {
        audio.loop = true;
        audio.Play();
    }

    public void RunSoundOff()
    {
        audio.mute = true;
    }

    public void RunSoundOn()
    {
        audio.mute = false;
    }

    // Silent for a jump or a down, then heard again
    public IEnumerator EnableRunSound(float seconds)
    {
        RunSoundOff();
        yield return new WaitForSeconds(seconds);
        RunSoundOn();
    }
}
