/*
 * Player-layer colliders entering the trigger fall to death through their SpawnAtCheckpoint;
 * anything else must carry Patrol and is killed.
 */
using UnityEngine;

public class Hazard : MonoBehaviour
{
    public AudioSource fallingAudio;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            collision.gameObject.GetComponent<SpawnAtCheckpoint>().FallToDeath();

            if (fallingAudio && !fallingAudio.isPlaying) fallingAudio.Play();
        }

        else
        {
            Patrol patrol = collision.gameObject.GetComponent<Patrol>();
            patrol.Die();
            // Keeps the x of the hazard, sets y one unit above the patroller's current y, and sets
            // z to 0.
            patrol.transform.position = new Vector3(transform.position.x, patrol.transform.position.y + 1, 0);
            if (fallingAudio && !fallingAudio.isPlaying) fallingAudio.Play();
        }
    }
}
