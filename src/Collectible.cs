/*
 * Adds trashValue to the scene's Collectibles tally when any collider enters its trigger, then
 * removes itself.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(SpriteRenderer))]
public class Collectible : MonoBehaviour
{
    public int trashValue = 1;

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Needs a Collectibles object in the scene, and credits whatever entered, not only the
        // player.
        FindObjectOfType<Collectibles>().AddTrash(trashValue);
        // The pickup sound plays when the entering object carries AudioOnPickup.
        AudioOnPickup pickupAudio = collision.gameObject.GetComponent<AudioOnPickup>();
        if (pickupAudio)
        {
            pickupAudio.PlayTrashPickupAudio();
        }
        // Destroying the object keeps it from counting twice.
        Destroy(this.gameObject);
    }
}
