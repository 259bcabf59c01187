/*
 * Plays one of two inspector-assigned pickup sounds on request, one for trash and one for babies.
 * Each method does nothing when its own source is unassigned.
 */
using UnityEngine;

public class AudioOnPickup : MonoBehaviour
{
    public AudioSource pickupTrashAudio;
    public AudioSource pickupBabyAudio;

    public void PlayTrashPickupAudio()
    {
        if (pickupTrashAudio)
        {
            pickupTrashAudio.Play();
        }
    }

    public void PlayBabyPickupAudio()
    {
        if (pickupBabyAudio)
        {
            pickupBabyAudio.Play();
        }
    }
}
