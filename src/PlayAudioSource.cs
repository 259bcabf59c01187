/*
 * Plays the AudioSource on its own GameObject when PlaySelf is called.
 */
using UnityEngine;

public class PlayAudioSource : MonoBehaviour
{
    public void PlaySelf()
    {
        GetComponent<AudioSource>().Play();
    }
}
