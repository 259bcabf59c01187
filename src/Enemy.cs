/*
 * Checks for contact with the player and restores the enemy on respawn. Start records the spawn
 * position and the Patrol's current state. Update finds the player's Move and Hide, and both
 * capsule colliders, on demand. When the two capsules touch while the player is not hiding, it
 * switches the Patrol to chase and calls Die on the scene's SpawnAtCheckpoint. Reset returns the
 * Patrol, gravity, collider, position and active flag to their spawn values.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
	private Patrol myPatrol;
	private Patrol.EnemyState spawnState;
	private Move player;
	private Hide playerHiding;
	private CapsuleCollider2D playerBody;
	private CapsuleCollider2D enemyBody;
	private Vector3 spawnLocation = new Vector3(0.0f, 0.0f, 0.0f);
    void Start()
    {
        spawnLocation = transform.localPosition;
		spawnState = GetComponent<Patrol>().state;
		myPatrol = GetComponent<Patrol>();
    }

    // Update is called once per frame
    void Update()
    {
		// A spawn position exactly at the origin is treated as unrecorded and replaced with the
		// world position.
		if (spawnLocation == new Vector3(0.0f, 0.0f, 0.0f))
        {
			spawnLocation = transform.position;
        }

		if (!player) { player = FindObjectOfType<Move>(); }
		if (!playerHiding) { playerHiding = FindObjectOfType<Hide>(); }
		if (!playerBody) { playerBody = player.gameObject.GetComponent<CapsuleCollider2D>(); }
		if (!enemyBody) { enemyBody = GetComponent<CapsuleCollider2D>(); }

		if (enemyBody.IsTouching(playerBody) && !playerHiding.isHiding)
        {
			SpawnAtCheckpoint spawn = FindObjectOfType<SpawnAtCheckpoint>();
			myPatrol.ChasePlayer();
			spawn.Die();
        }
    }

	public void Reset()
    {
		myPatrol.state = spawnState;
		myPatrol.isDying = false;
		myPatrol.ResetAnimatorStates();
		myPatrol.ResetState();

		GetComponent<Rigidbody2D>().gravityScale = 1.0f;
		GetComponent<Collider2D>().enabled = true;
		transform.position = spawnLocation;
		this.gameObject.SetActive(true);
	}
}
