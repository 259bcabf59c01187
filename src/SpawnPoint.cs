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
    /// Any trigger contact sets the spawn, not only the player's.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        FindObjectOfType<SpawnAtCheckpoint>().SetSpawn(this);

        FindObjectOfType<Collectibles>().NewCheckpointEntered();
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        // Set each physics step while something stays inside; nothing here clears it.
        FindObjectOfType<SpawnAtCheckpoint>().GetComponent<Animator>().SetBool("isAtCheckpoint", true);
    }
}
