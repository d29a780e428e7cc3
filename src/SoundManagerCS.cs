/*
 * Keeps the music and sound switches, both on at first. playSound plays the source at the sound's
 * index only while sound is on. Toggling music starts or stops asMusic at once, while toggling
 * sound only sets the flag.
 */
using UnityEngine;

public class SoundManagerCS : MonoBehaviour
{
    // Indexed by MenuSounds.
    public AudioSource[] asMenuSounds;
    public AudioSource asMusic;

    private bool bMusicEnabled = true;
    private bool bSoundEnabled = true;

    public void playSound(MenuSounds sound)
    {
        if (bSoundEnabled)
        {
            asMenuSounds[(int)sound].Play();
        }
    }

    public void toggleMusicEnabled(bool state)
    {
        bMusicEnabled = state;
        if (state)
        {
            asMusic.Play();
        }
        else
        {
            asMusic.Stop();
        }
    }

    public void toggleSoundEnabled(bool state)
    {
        bSoundEnabled = state;
    }

    public bool isMusicEnabled()
    {
        return bMusicEnabled;
    }

    public bool isSoundEnabled()
    {
        return bSoundEnabled;
    }
}
