/*
 * Drives the player's Animator parameters from the sibling Move, Rigidbody2D, Hiss, Hide and
 * SpawnAtCheckpoint components. Each frame all flags are first cleared, then each check raises the
 * ones whose condition holds, so a flag stays false unless re-asserted this frame. The Animator's
 * own floats timeInLevel and timeIdle serve as timers: each is read, increased by deltaTime and
 * written back.
 */
using UnityEngine;

[RequireComponent(typeof(Move))]
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(SpawnAtCheckpoint))]
[RequireComponent(typeof(Hiss))]
[RequireComponent(typeof(Hide))]
public class SetPennyAnimatorParams : MonoBehaviour
{
    private Move pennyMove;
    private Animator pennyAnimator;
    private Rigidbody2D pennyRB;
    private SpawnAtCheckpoint pennySpawn;
    private Hiss pennyHiss;
    private Hide pennyHide;
    private SecretAreaCamera secretArea;

    // Start is called before the first frame update
    void Start()
    {
        pennyMove = GetComponent<Move>();
        pennyAnimator = GetComponent<Animator>();
        pennyRB = GetComponent<Rigidbody2D>();
        pennySpawn = GetComponent<SpawnAtCheckpoint>();
        pennyHiss = GetComponent<Hiss>();
        pennyHide = GetComponent<Hide>();
        secretArea = FindObjectOfType<SecretAreaCamera>();
    }

    // Update is called once per frame
    void Update()
    {
        // Must run first: several checks below only set flags to true and rely on this clear.
        ResetAnimParams();

        CheckIfLevelStarting();
        CheckIfMovingOrIdle();
        CheckIfHiding();
        CheckIfHissing();
        CheckIfClimbing();
        CheckIfFalling();
        CheckIfAtCheckpoint();
        CheckIfDying();
    }

    private void CheckIfLevelStarting()
    {
        // isLevelStarting holds for the first two seconds of accumulated time, e.g. true at 1.9 s
        // and false at 2.1 s.
        float timeInLevel = pennyAnimator.GetFloat("timeInLevel");
        timeInLevel += Time.deltaTime;
        pennyAnimator.SetFloat("timeInLevel", timeInLevel);


        if (pennyAnimator.GetFloat("timeInLevel") < 2.0f)
        {
            pennyAnimator.SetBool("isLevelStarting", true);
        }
        else
        {
            pennyAnimator.SetBool("isLevelStarting", false);
        }
    }

    private void CheckIfHiding()
    {
        // Hiding, hissing and dying only raise their flags; otherwise the cleared value stands.
        if (pennyHide.isHiding)
        {
            pennyAnimator.SetBool("isHiding", true);
        }
    }

    private void CheckIfHissing()
    {
        if (pennyHiss.hissDurationRemaining > 0.0f)
        {
            pennyAnimator.SetBool("isHissing", true);
        }
    }

    private void CheckIfAtCheckpoint()
    {
    }

    private void CheckIfDying()
    {
        if (pennySpawn.isDying)
        {
            pennyAnimator.SetBool("isDying", true);
        }
    }

    private void ResetAnimParams()
    {
        pennyAnimator.SetBool("isHiding", false);
        pennyAnimator.SetBool("isMoving", false);
        pennyAnimator.SetBool("isClimbing", false);
        pennyAnimator.SetBool("isFalling", false);
        pennyAnimator.SetBool("isDying", false);
        pennyAnimator.SetBool("isLevelStarting", false);
        pennyAnimator.SetBool("isAtCheckpoint", false);
        pennyAnimator.SetBool("isHissing", false);
    }

    private void CheckIfMovingOrIdle()
    {
        // Speed magnitude includes vertical motion, so falling also counts as moving. Any movement
        // zeroes timeIdle, while standing still adds deltaTime to it each frame.
        if (pennyRB.velocity.magnitude > pennyMove.moveAnimDeadZome)
        {
            pennyAnimator.SetBool("isMoving", true);
            pennyAnimator.SetFloat("timeIdle", 0.0f);
        }
        else
        {
            pennyAnimator.SetBool("isMoving", false);
            float timeIdle = pennyAnimator.GetFloat("timeIdle");
            timeIdle += Time.deltaTime;
            pennyAnimator.SetFloat("timeIdle", timeIdle);
        }
    }

    private void CheckIfClimbing()
    {
        if (pennyMove.m_isClimbing)
        {
            pennyAnimator.SetBool("isClimbing", true);
        }
        else
        {
            pennyAnimator.SetBool("isClimbing", false);
        }
    }

    private void CheckIfFalling()
    {
        // Uses absolute vertical speed, so rising fast also sets isFalling.
        if (Mathf.Abs(pennyRB.velocity.y) > pennyMove.pennyFallingYVelocity)
        {
            // While secretArea reports isSpeedBoosted, isFalling keeps the false value from the
            // earlier reset.
            if (secretArea && secretArea.isSpeedBoosted)
            {
                return;
            }
            pennyAnimator.SetBool("isFalling", true);
        }
        else
        {
            pennyAnimator.SetBool("isFalling", false);
        }

    }
}
