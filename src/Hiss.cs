/*
 * Makes the player hiss at the nearest enemy on the side the player faces, triggered by the Q key
 * or by HissButtonPressed. Each hiss turns the player toward that side and shows the hiss sprite
 * for hissDurationSeconds. It then picks the enemy with the smallest horizontal gap under
 * hissRange and a vertical gap under hissHeight. That enemy flees or chases according to the
 * marker components it carries, plays its exclamation animation and has its state timer reset.
 */
using UnityEngine;

public class Hiss : MonoBehaviour
{
    public SpriteRenderer hissSprite;
    public float hissRange = 5;
    public float hissHeight = 5;
    public float hissDurationSeconds = 0.25f;
    public float hissDurationRemaining = 0;
    private Animator pennyAnimator;

    private void Start()
    {
        if (!hissSprite)
        {
            Debug.LogError("Hiss: Please attach penny's hiss sprite in the inspector.");
        }

        pennyAnimator = GetComponent<Animator>();
    }

    private void Update()
    {
        // Between hisses the timer keeps falling below zero, and any negative value keeps the
        // sprite hidden.
        hissDurationRemaining -= Time.deltaTime;

        if (Input.GetKeyDown(KeyCode.Q))
        {
            HissButtonPressed();

        }

        if (hissDurationRemaining < 0)
        {
            hissSprite.enabled = false;
        }
    }

    public void HissButtonPressed()
    {
        // There is no hiss while dying: the sprite, the facing and the enemies are all left
        // unchanged.
        if (GetComponent<SpawnAtCheckpoint>().isDying)
        {
            return;
        }

        if (GetComponent<Move>().isFacingRight)
        {
            HissAtNearestEnemyRight();
        }
        else
        {
            HissAtNearestEnemyLeft();
        }

        // Resetting timeIdle restarts the animator's idle count.
        pennyAnimator.SetFloat("timeIdle", 0);
    }

    private void HissAtNearestEnemyLeft()
    {

        float minDist = hissRange;
        Enemy nearestEnemy = null;

        // This turns whichever Move FindObjectOfType returns, which need not be the one on this
        // object.
        Move pennyMove = FindObjectOfType<Move>();
        pennyMove.FaceLeft();
        hissSprite.enabled = true;
        hissDurationRemaining = hissDurationSeconds;

        // The left search scans Enemy components and then needs a Patrol on the winner; the right
        // search scans Patrol components directly.
        Enemy[] enemies = FindObjectsOfType<Enemy>();
        foreach (Enemy enemy in enemies)
        {
            Vector3 enemyPos = enemy.transform.position;
            Vector3 pennyPos = transform.position;
            float deltaX = Mathf.Abs(enemyPos.x - pennyPos.x);
            bool inRange = Mathf.Abs(enemyPos.y - pennyPos.y) < hissHeight;

            // Only enemies strictly to the left count, and distance is measured horizontally only.
            // With hissHeight 5, an enemy 2 units left and 4 units up beats one 3 units left at
            // the same height.
            if (enemyPos.x < pennyPos.x && inRange && deltaX < minDist)
            {
                minDist = deltaX;
                nearestEnemy = enemy;
            }
        }

        if (nearestEnemy && nearestEnemy.GetComponent<Patrol>())
        {

            // An enemy with both FleeOnHiss and ChaseOnHiss receives both calls, with ChasePlayer
            // last.
            if (nearestEnemy.GetComponent<FleeOnHiss>())
            {
                nearestEnemy.GetComponent<Patrol>().FleeFromPlayer();
            }
            if (nearestEnemy.GetComponent<ChaseOnHiss>())
            {
                nearestEnemy.GetComponent<Patrol>().ChasePlayer();
            }

            // The winner must have an ExclamationAnim on itself or a child, or this call throws.
            nearestEnemy.GetComponentInChildren<ExclamationAnim>().Play();
            nearestEnemy.GetComponent<Patrol>().ResetTimeInState();
        }
    }

    private void HissAtNearestEnemyRight()
    {

        float minDist = hissRange;
        Patrol nearestEnemy = null;

        Move pennyMove = FindObjectOfType<Move>();
        pennyMove.FaceRight();
        hissSprite.enabled = true;
        hissDurationRemaining = hissDurationSeconds;

        Patrol[] enemies = FindObjectsOfType<Patrol>();
        foreach (Patrol enemy in enemies)
        {
            Vector3 enemyPos = enemy.transform.position;
            Vector3 pennyPos = transform.position;
            float deltaX = Mathf.Abs(enemyPos.x - pennyPos.x);
            bool inRange = Mathf.Abs(enemyPos.y - pennyPos.y) < hissHeight;

            if (enemyPos.x > pennyPos.x && inRange && deltaX < minDist)
            {
                minDist = deltaX;
                nearestEnemy = enemy;
            }
        }


        if (nearestEnemy)
        {

            if (nearestEnemy.GetComponent<FleeOnHiss>())
            {
                nearestEnemy.FleeFromPlayer();
            }
            if (nearestEnemy.GetComponent<ChaseOnHiss>())
            {
                nearestEnemy.ChasePlayer();
            }

            nearestEnemy.GetComponentInChildren<ExclamationAnim>().Play();
            nearestEnemy.GetComponent<Patrol>().ResetTimeInState();
        }
    }
}
