/*
 * Runs an enemy's movement as a state machine over EnemyState, stepped once per frame by Update.
 * NotSet picks Patrolling when both patrol points are set and Static otherwise. Each other state
 * calls a routine that writes the Rigidbody2D's horizontal velocity. Chasing, Fleeing and
 * Searching read the Hide object's position and isHiding flag, and timeInCurrentState ends chases
 * and flights. SetAnimatorStates then rebuilds the Animator flags and starts or stops the moving
 * sound.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Rigidbody2D))]
public class Patrol : MonoBehaviour
{
    /// <summary>
    /// NotSet is transient: Update replaces it on the next frame, so setting it makes the enemy
    /// re-choose Patrolling or Static.
    /// </summary>
    public enum EnemyState
    {
        Patrolling,
        Chasing,
        Fleeing,
        Searching,
        Static,
        NotSet
    }

    private EnemyState originalState;
    /// <summary>
    /// An inspector value here is copied to originalState, then replaced by NotSet in Start.
    /// </summary>
    public EnemyState state = EnemyState.NotSet;
    public float patrolSpeed = 1.0f;
    public float patrolFleeMultiplier = 2.0f;
    public float patrolChaseMultiplier = 2.0f;
    public float chaseTime = 5.0f;
    public float fleeTime = 5.0f;
    /// <summary>
    /// A positive speed; the enemy counts as falling when its vertical velocity is below its
    /// negative, e.g. -3.5 with the default 3.
    /// </summary>
    public float fallingThreshold = 3.0f;
    public PatrolPoint optionalPatrolPointA;
    public PatrolPoint optionalPatrolPointB;
    public AudioSource beginChasingAudio;
    public AudioSource beginFleeingAudio;
    public AudioSource sleepingAudio;
    public AudioSource movingAudio;
    /// <summary>
    /// Signed horizontal speed last chosen by a movement routine; it persists between frames, so a
    /// patrol keeps its direction until it passes a bound.
    /// </summary>
    private float currentPatrolSpeed;
    private bool isPausingSearch = true;
    private float maxSearchPauseTime = 2.0f;
    private float maxSearchMoveTime = 2.0f;
    private bool isSearchingLeft = false;
    private float searchPauseTimeRemaining = 0.0f;
    private float searchMoveTimeRemaining = 0.0f;
    private float timeInCurrentState = 0.0f;
    public bool isDying;
    public float deathAnimSecondsRemaining;
    private Animator myAnimator;
    private Rigidbody2D myRigidbody;
    private SpawnAtCheckpoint pennySpawn;

    void Start()
    {
        originalState = state;
        state = EnemyState.NotSet;
        // Starts negative, so a patrol begins moving left until a bound flips it.
        currentPatrolSpeed = -patrolSpeed;
        timeInCurrentState = 0.0f;
        searchPauseTimeRemaining = maxSearchPauseTime;
        searchMoveTimeRemaining = maxSearchMoveTime;
        myAnimator = GetComponent<Animator>();
        myRigidbody = GetComponent<Rigidbody2D>();

        if (!beginChasingAudio || !beginFleeingAudio || !sleepingAudio || !movingAudio)
        {
            Debug.LogError("Set enemy audio in the inspector");
        }        
    }

    /// <summary>
    /// Same effect as ChangeState(NotSet).
    /// </summary>
    public void ResetState()
    {
        state = EnemyState.NotSet;
        timeInCurrentState = 0.0f;
    }

    public void ChangeState(EnemyState newState)
    {
        timeInCurrentState = 0.0f;
        state = newState;
    }



    /// <summary>
    /// Clears every flag SetAnimatorStates may set, so only the current state's flags remain after
    /// it runs.
    /// </summary>
    public void ResetAnimatorStates()
    {
        myAnimator.SetBool("isMoving", false);
        myAnimator.SetBool("isFleeing", false);
        myAnimator.SetBool("isStatic", false);
        myAnimator.SetBool("isChasing", false);
        myAnimator.SetBool("isSearching", false);
        myAnimator.SetBool("isPausingSearch", false);
        myAnimator.SetBool("isFalling", false);
        myAnimator.SetBool("isDying", false);
    }

    public void SetAnimatorStates()
    {
        ResetAnimatorStates();

        switch (state)
        {
            case EnemyState.Patrolling:
                myAnimator.SetBool("isMoving", true);
                break;
            case EnemyState.Chasing:
                myAnimator.SetBool("isChasing", true);
                myAnimator.SetBool("isMoving", true);
                break;
            case EnemyState.Fleeing:
                myAnimator.SetBool("isFleeing", true);
                myAnimator.SetBool("isMoving", true);
                break;
            case EnemyState.Searching:
                // This goes below zero when a pause ends and stays there through the move phase
                // until the next pause sets it positive, so it tells moving from pausing.
                if (searchPauseTimeRemaining < 0.0f)
                {
                    myAnimator.SetBool("isSearching", true);
                    myAnimator.SetBool("isMoving", true);
                }
                else
                {
                    myAnimator.SetBool("isPausingSearch", true);
                }
                break;
            case EnemyState.Static:
                myAnimator.SetBool("isStatic", true);
                break;
        }

        // Run after the state flags so falling and dying add to them; CheckIfDying may also
        // deactivate the object.
        CheckIfFalling();
        CheckIfDying();

        // The moving sound follows isMoving, so it stops in Static, NotSet and during a search
        // pause.
        if (myAnimator.GetBool("isMoving"))
        {
            if (movingAudio && !movingAudio.isPlaying)
            {
                movingAudio.Play();
            }
        }
        else
        {
            if (movingAudio && movingAudio.isPlaying)
            {
                movingAudio.Stop();
            }
        }
    }

    private void CheckIfFalling()
    {
        float fallingSpeed = GetComponent<Rigidbody2D>().velocity.y;
        // Downward speed above the threshold sets isFalling.
        if (fallingSpeed < -fallingThreshold)
        {
            myAnimator.SetBool("isFalling", true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Advanced before the state step, so the chase and flee timeouts see this frame's time.
        timeInCurrentState += Time.deltaTime;
        if (!pennySpawn)
        {
            pennySpawn = FindObjectOfType<SpawnAtCheckpoint>();
        }

        switch (state)
        {
            case EnemyState.Patrolling:
                PatrolNormally();
                break;
            case EnemyState.Chasing:
                ChasePlayer();
                break;
            case EnemyState.Fleeing:
                FleeFromPlayer();
                break;
            case EnemyState.Searching:
                SearchForPlayer();
                break;
            case EnemyState.Static:
                SetFacingLeft();
                StayStatic();
                break;
            case EnemyState.NotSet:
                // Both patrol points are needed to patrol; otherwise the enemy stays Static.
                if (optionalPatrolPointA && optionalPatrolPointB)
                {
                    state = EnemyState.Patrolling;
                }
                else
                {
                    state = EnemyState.Static;
                }

                timeInCurrentState = 0.0f;
                break;
        };

        // Stops horizontal motion while the player dies, after the state logic has set velocity.
        if (pennySpawn && pennySpawn.isDying)
        {
            StopMoving();
        }

        SetAnimatorStates();
    }

    /// <summary>
    /// Negates patrolSpeed, which every movement routine scales from, so patrol, chase, flee and
    /// search speeds all change sign.
    /// </summary>
    public void ReverseDirections()
    {
        patrolSpeed *= -1.0f;
    }

    /// <summary>
    /// A positive x scale counts as facing left and a negative one as facing right; only the sign
    /// changes, the size is kept.
    /// </summary>
    public void SetFacingLeft()
    {
        transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
    }

    public void SetFacingRight()
    {
        transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
    }

    private void StayStatic()
    {
        // Unlike the other modes this zeroes vertical velocity too, every frame.
        GetComponent<Rigidbody2D>().velocity = new Vector3(0.0f, 0.0f, 0.0f);
        
        if (sleepingAudio && !sleepingAudio.isPlaying)
        {
            sleepingAudio.Play();
        }
    }

    private void PatrolNormally()
    {
        float myPositionX = transform.position.x;

        if (!optionalPatrolPointA || !optionalPatrolPointB)
        {
            state = EnemyState.Static;
            timeInCurrentState = 0.0f; //Reset the state and begin static patrolling
            return;
        }

        float patrolPointAX = optionalPatrolPointA.transform.position.x;
        float patrolPointBX = optionalPatrolPointB.transform.position.x;

        // The points may come in either order. Example: A at 5 and B at -3: past 5 the enemy turns
        // left, and below -3 it turns right. Between them it keeps its previous direction.
        if (patrolPointAX > patrolPointBX)
        {
            if (myPositionX > patrolPointAX)
            {
                currentPatrolSpeed = -patrolSpeed;
                SetFacingLeft();
            }
            if (myPositionX < patrolPointBX)
            {
                currentPatrolSpeed = patrolSpeed;
                SetFacingRight();
            }
        }
        else
        {
            if (myPositionX < patrolPointAX)
            {
                currentPatrolSpeed = patrolSpeed;
                SetFacingRight();
            }
            if (myPositionX > patrolPointBX)
            {
                currentPatrolSpeed = -patrolSpeed;
                SetFacingLeft();
            }
        }
        Rigidbody2D rigidBody = GetComponent<Rigidbody2D>();
        // Only x is replaced; the current y velocity is kept so gravity still acts.
        rigidBody.velocity = new Vector3(currentPatrolSpeed, rigidBody.velocity.y, 0.0f);

    }

    public void ChasePlayer()
    {
        // Entering the chase resets the timer and plays the chase sound once; later frames in
        // Chasing skip this.
        if (state != EnemyState.Chasing)
        {
            state = EnemyState.Chasing;
            timeInCurrentState = 0.0f;
            if (beginChasingAudio)
            {
                beginChasingAudio.Play();
            }
        }

        Hide pennyHiding = Object.FindObjectOfType<Hide>();
        if (!pennyHiding)
        {
            return;
        }

        // If the player hides, the chase turns into a search, but this frame's movement below
        // still runs.
        if (pennyHiding.isHiding)
        {
            state = EnemyState.Searching;
            timeInCurrentState = 0.0f;
        }

        // After chaseTime seconds the state returns to NotSet, which Update turns into Patrolling
        // or Static next frame.
        if (timeInCurrentState > chaseTime)
        {
            state = EnemyState.NotSet;
            GetComponent<Animator>().SetBool("isChasing", false);
        }

        float myPositionX = transform.position.x;
        float pennyPositionX = pennyHiding.transform.position.x;
        float distance = Mathf.Abs(pennyPositionX - myPositionX);

        // Example: patrolSpeed 1 and multiplier 2 give +2 when the player is to the right. At
        // equal x neither branch runs and the previous speed is kept.
        if (myPositionX < pennyPositionX)
        {
            currentPatrolSpeed = patrolChaseMultiplier * patrolSpeed;

            // Facing updates only beyond one unit, so the sprite does not flip back and forth when
            // the enemy is on top of the player.
            if (distance > 1.0f)
            {
                SetFacingRight();
            }
        }

        if (myPositionX > pennyPositionX)
        {
            currentPatrolSpeed = patrolChaseMultiplier * -patrolSpeed;

            if (distance > 1.0f )
            {
                SetFacingLeft();
            }
        }

        Rigidbody2D rigidBody = GetComponent<Rigidbody2D>();
        rigidBody.velocity = new Vector3(currentPatrolSpeed, rigidBody.velocity.y, 0.0f);
    }


    public void FleeFromPlayer()
    {
        if (state != EnemyState.Fleeing)
        {
            state = EnemyState.Fleeing;
            timeInCurrentState = 0.0f;
            if (beginFleeingAudio)
            {
                beginFleeingAudio.Play();
            }
        }

        Hide pennyHiding = Object.FindObjectOfType<Hide>();
        if (!pennyHiding)
        {
            return;
        }

        // After fleeTime seconds the flight ends in NotSet, as with the chase timeout.
        if (timeInCurrentState > fleeTime)
        {
            state = EnemyState.NotSet;
            GetComponent<Animator>().SetBool("isFleeing", false);
        }

        float myPositionX = transform.position.x;
        float pennyPositionX = pennyHiding.transform.position.x;

        if (myPositionX > pennyPositionX)
        {
            SetFacingRight();
            currentPatrolSpeed = patrolFleeMultiplier * patrolSpeed;
        }
        if (myPositionX < pennyPositionX)
        {
            SetFacingLeft();
            currentPatrolSpeed = patrolFleeMultiplier * -patrolSpeed;
        }

        Rigidbody2D rigidBody = GetComponent<Rigidbody2D>();
        rigidBody.velocity = new Vector3(currentPatrolSpeed, rigidBody.velocity.y, 0.0f);
    }

    public void SearchForPlayer()
    {
        // SearchForPlayer leaves Searching only when Hide reports the player not hiding; it has no
        // time limit.
        Hide pennyHide = Object.FindObjectOfType<Hide>();
        if (!pennyHide)
        {
            return;
        }
        if (!pennyHide.isHiding)
        {
            state = EnemyState.Chasing;
            timeInCurrentState = 0.0f;
        }

        if (isPausingSearch)
        {
            searchPauseTimeRemaining -= Time.deltaTime;
            if (searchPauseTimeRemaining < 0.0f)
            {
                // A move phase of half to all of maxSearchMoveTime, 1 to 2 seconds by default,
                // starts in a random direction with even odds.
                isPausingSearch = false;
                searchMoveTimeRemaining = Random.Range(maxSearchMoveTime * 0.5f, maxSearchMoveTime);
                float result = Random.Range(0.0f, 1.0f);
                if (result < 0.5f)
                {
                    isSearchingLeft = true;
                }
                else
                {
                    isSearchingLeft = false;
                }
            }

        }
        else
        {
            searchMoveTimeRemaining -= Time.deltaTime;
            if (searchMoveTimeRemaining < 0.0f)
            {
                isPausingSearch = true;
                // The next pause also lasts between half and all of maxSearchPauseTime, e.g. 1 to
                // 2 seconds.
                searchPauseTimeRemaining = Random.Range(maxSearchPauseTime * 0.5f, maxSearchPauseTime);
            }
        }
        if (isSearchingLeft)
        {
            currentPatrolSpeed = -patrolSpeed;
            SetFacingLeft();
        }
        else
        {
            currentPatrolSpeed = patrolSpeed;
            SetFacingRight();
        }

        // A pause overrides the speed with zero, while the sprite still turns toward the chosen
        // side.
        if (isPausingSearch)
        {
            currentPatrolSpeed = 0.0f;
        }

        Rigidbody2D rigidBody = GetComponent<Rigidbody2D>();
        rigidBody.velocity = new Vector3(currentPatrolSpeed, rigidBody.velocity.y, 0.0f);
    }
    private void CheckIfDying()
    {
        if (isDying)
        {
            GetComponent<Collider2D>().enabled = false;
            myAnimator.SetBool("isDying", true);
            deathAnimSecondsRemaining -= Time.deltaTime;
            if (deathAnimSecondsRemaining > 0.0f)
            {
                StopMoving();
            }
            else
            {
                // Once the countdown ends, the object is deactivated and its collider re-enabled
                // for when it is reactivated. isDying stays true until Enemy.Reset clears it.
                this.gameObject.SetActive(false);
                GetComponent<Collider2D>().enabled = true;
                return;
            }
        }
    }

    public void Die()
    {
        isDying = true;
        // A fixed half-second death, about 30 frames at 60 frames per second.
        deathAnimSecondsRemaining = 0.5f;
    }

    public void StopMoving()
    {
        Rigidbody2D rigidBody = GetComponent<Rigidbody2D>();
        rigidBody.velocity = new Vector3(0.0f, rigidBody.velocity.y, 0.0f);
    }

    public void ResetTimeInState()
    {
        timeInCurrentState = 0.0f;
    }
}
