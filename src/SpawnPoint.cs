using UnityEngine;

[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(SpriteRenderer))]
public class SpawnPoint : MonoBehaviour
{
    public Sprite currentCheckpointSprite;
    public Sprite notCurrentCheckpointSprite;

    SpawnAtCheckpoint playerSpawn;

    // Use this for initialization
    void Start()
    {
        if (!currentCheckpointSprite)  Debug.LogError("Set checkpoint sprite in inspector");
        if (!notCurrentCheckpointSprite) Debug.LogError("Set checkpoint sprite in inspector");
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps searching each frame until the player's SpawnAtCheckpoint exists.
        if(!playerSpawn)
        {
            playerSpawn = FindObjectOfType<SpawnAtCheckpoint>();
        }

        // Only the checkpoint the player last entered shows the current sprite; all others show
        // the other.
        if(playerSpawn && playerSpawn.currentCheckpoint == this)
        {
            GetComponent<SpriteRenderer>().sprite = currentCheckpointSprite;
        }

        else
        {
            GetComponent<SpriteRenderer>().sprite = notCurrentCheckpointSprite;
        }
    }

    /// <summary>
    /// Only the player's contact sets the spawn.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        SpawnAtCheckpoint spawn = collision.GetComponent<SpawnAtCheckpoint>();
        if (!spawn)
        {
            return;
        }
        spawn.SetSpawn(this);

        FindObjectOfType<Collectibles>().NewCheckpointEntered();
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        SpawnAtCheckpoint spawn = collision.GetComponent<SpawnAtCheckpoint>();
        if (!spawn)
        {
            return;
        }
        // Set each physics step while the player stays inside; nothing here clears it.
        spawn.GetComponent<Animator>().SetBool("isAtCheckpoint", true);
    }
}
