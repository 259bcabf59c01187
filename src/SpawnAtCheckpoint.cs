/*
 * Handles player death and respawn at the current checkpoint. Die or FallToDeath set isDying, and
 * Update then counts down deathAnimSeconds before calling Respawn. Respawn resets the enemies,
 * moves the player to the checkpoint, restores physics and the collectibles' babies, and triggers
 * the revive animation.
 */
using UnityEngine;

public class SpawnAtCheckpoint : MonoBehaviour
{
    public SpawnPoint currentCheckpoint;
    public AudioSource touchCheckpointAudio;
    private float deathAnimSeconds = 0.75f;
    private float animSecondsRemaining = 0.75f;
    public bool isDying = false;

    void Start()
    {
        if (!currentCheckpoint)
        {
            Debug.LogError("Please set penny spawn point in the inspector and you can now add checkpoints across the level.");
        }

        // Start needs currentCheckpoint set and a Collectibles in the scene, because Spawn uses
        // both.
        Spawn();
    }

    void Update()
    {
        if (isDying)
        {
            animSecondsRemaining -= Time.deltaTime;
        }
        else
        {
            // Resetting the timer while alive gives each death the full 0.75 seconds.
            animSecondsRemaining = deathAnimSeconds;
        }

        if (animSecondsRemaining < 0 && isDying)
        {

            Respawn();
        }
    }

    public void Die()
    {
        isDying = true;
    }

    public void FallToDeath()
    {
        isDying = true;
        GetComponent<Collider2D>().enabled = false;
        // With the collider off and gravity halved, the player drops with no collisions at half
        // speed.
        GetComponent<Rigidbody2D>().gravityScale = 0.5f;
    }

    private void Spawn()
    {
        transform.position = currentCheckpoint.transform.position;
        // The z position is forced to 0 regardless of the checkpoint's depth.
        transform.position = new Vector3(
            currentCheckpoint.transform.position.x, 
            currentCheckpoint.transform.position.y,
            0);
        GetComponent<Collider2D>().enabled = true;
        GetComponent<Rigidbody2D>().gravityScale = 1;
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        FindObjectOfType<Collectibles>().Restart();
        isDying = false;
    }

    private void Respawn()
    {
        EnemyTracker tracker = FindObjectOfType<EnemyTracker>();
        tracker.RespawnAllEnemies();
        Spawn();
        Hide pennyHide = GetComponent<Hide>();
        GetComponent<Collider2D>().enabled = true;
        GetComponent<Rigidbody2D>().gravityScale = 1;
        // Clearing hiding lets Hide.Update restore the visible state on the next frame.
        pennyHide.isHiding = false;
        GetComponent<Animator>().SetTrigger("Revive");
    }

    public void SetSpawn(SpawnPoint spawnPoint)
    {
        // Touching the current checkpoint again plays no sound.
        if (currentCheckpoint != spawnPoint)
        {
            if (touchCheckpointAudio)
            {
                touchCheckpointAudio.Play();
            }

            currentCheckpoint = spawnPoint;
        }
    }
}
