/*
 * Drives the player's walking and climbing from keyboard keys or a touch virtual joystick. Update
 * runs a fixed chain of early exits (paused, dying, climb wall lost, controls off, level intro
 * time), then sets gravity and tracks the joystick finger. MoveNormally or Climb returns a
 * direction in -1..1 per axis, which Update turns into Rigidbody2D velocity. The climb button
 * toggles climbing, which is cleared whenever the climb-wall flag set by the trigger script is
 * false; facing is mirrored through localScale.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody2D))]
[RequireComponent (typeof(Collider2D))]
[RequireComponent (typeof(SpriteRenderer))]
[RequireComponent (typeof(Hide))]
public class Move : MonoBehaviour
{
    public float walkSpeed = 5f;
    public float touchDeadZone = 10f;
    public float moveAnimDeadZome = 1f;
    public float pennyFallingYVelocity = 5f;
    private float pennyMaxFallingYVelocity = 10f;
    public float touchDistanceForMaxSpeed = 50f;
    public bool isFacingRight = true;
    public float climbSpeed = 2f;
    public AudioSource walkAudio;
    public AudioSource climbAudio;
    /// <summary>
    /// A value of -1 means no finger is currently driving the joystick.
    /// </summary>
    private int moveTouchID = -1;
    private bool m_isTouchingClimbWall = false;
    public bool m_isClimbing = false;
    private Vector2 moveTouchBeginPos;
    private GameObject virtualJoystick;
    public bool controlsEnabled = true;


    private Hide playerHide;
    private SpawnAtCheckpoint pennySpawn;
    private Rigidbody2D playerRB;
    private Animator pennyAnimator;

    private void Start()
    {

        // The joystick is looked up by name here and again in Update while it is missing, because
        // MoveNormally and Climb use it without a null check.
        virtualJoystick = GameObject.Find("P_VirtualJoystick");
        if (virtualJoystick == null)
        {
            Debug.LogError("Couldn't find virtual joystick");
        }

        playerHide = GetComponent<Hide>();
        pennySpawn = GetComponent<SpawnAtCheckpoint>();
        playerRB = GetComponent<Rigidbody2D>();
        pennyAnimator = GetComponent<Animator>();
    }

    public void ToggleControls(bool isEnabled)
    {
        controlsEnabled = isEnabled;
    }

    private void Update()
    {

        if (!virtualJoystick)
        {
            virtualJoystick = GameObject.Find("P_VirtualJoystick");
        }

        // While time is paused, no input or physics changes are made.
        if (Time.timeScale == 0)
        {
            return;
        }

        if (pennySpawn.isDying)
        {
            // While dying, horizontal motion stops but falling continues under normal gravity.
            playerRB.velocity = new Vector3(0, playerRB.velocity.y, 0);
            playerRB.gravityScale = 1;
            return;
        }

        // This runs before the controls check, so leaving a climb wall ends climbing even while
        // controls are disabled.
        if (!IsTouchingClimbWall())
        {
            m_isClimbing = false;
        }

        if (!controlsEnabled)
        {
            return;
        }

        // Input is ignored until the animator's timeInLevel float reaches 6.
        if (pennyAnimator.GetFloat("timeInLevel") < 6)
        {
            return;
        }

        // Gravity is off while climbing or hiding so the body does not slide down.
        if (m_isClimbing || playerHide.isHiding)
        {
            playerRB.gravityScale = 0;
        }
        else
        {
            playerRB.gravityScale = 1;
        }

        // Player Touch input detection for Climb or Move Normal
        DetectMovementTouches();


        Vector2 moveDirection = new Vector2(0, 0);
        if (!m_isClimbing)
        {
            moveDirection = MoveNormally();

            //move sound
            if (walkAudio && !walkAudio.isPlaying && moveDirection.x != 0)
            {
                // The walk sound starts on any horizontal input and restarts only after it
                // finishes; nothing here stops it.
                walkAudio.Play();
            }
        }
        else
        {
            moveDirection = Climb();

            //climb sound
            if (climbAudio && !climbAudio.isPlaying && moveDirection.magnitude > 0 && !playerHide.isHiding)
            {
                climbAudio.Play();
            }
        }

        // Hiding freezes the body even though a direction and sounds were already computed.
        if (playerHide.isHiding)
        {
            playerRB.velocity = new Vector2(0, 0);
            return;
        }

        if (!m_isClimbing)
        {
            // Falling speed is capped at 10 units per second, while upward speed is effectively
            // unlimited.
            playerRB.velocity = new Vector2(
                walkSpeed * moveDirection.x,
                Mathf.Clamp(playerRB.velocity.y, -pennyMaxFallingYVelocity, 999));
        }
        else
        {
            // Climbing sets both axes directly, so the player does not fall while on a wall.
            playerRB.velocity = new Vector2(
                climbSpeed * moveDirection.x,
                climbSpeed * moveDirection.y);
        }


        // Zero horizontal speed keeps the current facing.
        if (playerRB.velocity.x < 0)
        {
            FaceLeft();
        }
        else if (playerRB.velocity.x > 0)
        {
            FaceRight();
        }
    }

    private void DetectMovementTouches()
    {
        // With no fingers on screen, the tracked finger and its start point are reset.
        if (Input.touches.Length == 0)
        {
            moveTouchID = -1;
            moveTouchBeginPos = Vector2.zero;
        }

        foreach (Touch touch in Input.touches)
        {
            if (touch.fingerId == moveTouchID && touch.phase == TouchPhase.Ended)
            {
                moveTouchID = -1;
            }

            // Only a touch that begins inside the lower-left 500 by 400 pixel area starts the
            // joystick. A new touch there replaces any finger already tracked and moves the
            // joystick under it.
            if (touch.phase == TouchPhase.Began &&
                (touch.position.x < 500 && touch.position.y < 400))
            {
                moveTouchID = touch.fingerId;
                moveTouchBeginPos = touch.position;
                virtualJoystick.SetActive(true);
                virtualJoystick.transform.position = touch.position;
            }
        }
    }

    private Vector2 MoveNormally()
    {
        Vector2 moveDirection = new Vector2(0, 0);

        // Move left and right with keys
        if (Input.GetKey(KeyCode.A) && !Input.GetKey(KeyCode.D))
            moveDirection.x = -1;
        // Each key counts only while the other is released, so holding A and D together leaves x
        // at zero; a tracked touch below overrides the keys.
        if (Input.GetKey(KeyCode.D) && !Input.GetKey(KeyCode.A))
            moveDirection.x = 1;

        foreach (Touch touch in Input.touches)
        {
            if (touch.fingerId == moveTouchID)
            {
                // The horizontal drag in pixels is divided by touchDistanceForMaxSpeed and clamped
                // to -1..1. A 25 pixel drag with the default 50 gives 0.5, which walks at 2.5
                // units per second with walkSpeed 5 and places the stick 40 pixels to the right.
                moveDirection.x = (touch.position - moveTouchBeginPos).x;
                moveDirection.x = moveDirection.x / touchDistanceForMaxSpeed;
                moveDirection.x = Mathf.Clamp(moveDirection.x, -1, 1);

                Transform stick = virtualJoystick.transform.GetChild(0);
                float maxStickDist = 80f;
                Vector3 deltaStick = new Vector3(moveDirection.x * maxStickDist, 0, 0);
                stick.position = virtualJoystick.transform.position + deltaStick;

            }
        }

        // Once its finger has lifted, the joystick is hidden.
        if (moveTouchID == -1)
        {
            virtualJoystick.SetActive(false);
        }

        // Normal movement never has vertical input; gravity handles the y axis.
        return new Vector2(moveDirection.x, 0);
    }

    private Vector2 Climb()
    {
        Vector2 moveDirection = new Vector2(0, 0);

        // Move along ladder with WASD keys
        if (Input.GetKey(KeyCode.D) && !Input.GetKey(KeyCode.A))
            moveDirection.x = 1;
        if (Input.GetKey(KeyCode.A) && !Input.GetKey(KeyCode.D))
            moveDirection.x = -1;
        if (Input.GetKey(KeyCode.W) && !Input.GetKey(KeyCode.S))
            moveDirection.y = 1;
        if (Input.GetKey(KeyCode.S) && !Input.GetKey(KeyCode.W))
            moveDirection.y = -1;

        // Move up and down ladder with touch
        foreach (Touch touch in Input.touches)
        {
            if (touch.fingerId == moveTouchID)
            {
                Vector2 delta = touch.position - moveTouchBeginPos;
                // A drag shorter than touchDeadZone gives no movement at all, overriding any keys
                // held.
                if (delta.magnitude < touchDeadZone)
                {
                    return Vector2.zero;
                }

                // Each axis is scaled and clamped separately, so a diagonal drag can give (1, 1),
                // which is faster than a straight drag.
                moveDirection.x = delta.x;
                moveDirection.x = moveDirection.x / touchDistanceForMaxSpeed;
                moveDirection.x = Mathf.Clamp(moveDirection.x, -1, 1);

                moveDirection.y = delta.y;
                moveDirection.y = moveDirection.y / touchDistanceForMaxSpeed;
                moveDirection.y = Mathf.Clamp(moveDirection.y, -1, 1);

                Transform joystickPart = virtualJoystick.transform.GetChild(0);
                float maxStickDist = 80f;
                Vector3 deltaStick = new Vector3(
                    moveDirection.x * maxStickDist,
                    moveDirection.y * maxStickDist,
                    0);
                joystickPart.position = virtualJoystick.transform.position + deltaStick;
            }
        }

        if (moveTouchID == -1)
        {
            virtualJoystick.SetActive(false);
        }

        return moveDirection;
    }

    public void FaceLeft()
    {
        // Only the sign of scale x changes, so repeated calls leave the scale the same.
        transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        isFacingRight = false;
    }

    public void FaceRight()
    {
        transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        isFacingRight = true;
    }

    public void ToggleClimbing()
    {
        // If no climb wall is being touched, the next Update clears this flag again.
        m_isClimbing = !m_isClimbing;
    }

    public void SetTouchingClimbWall(bool isTouchingClimbWall)
    {
        m_isTouchingClimbWall = isTouchingClimbWall;
    }

    public bool IsTouchingClimbWall()
    {
        return m_isTouchingClimbWall;
    }

    public void ClimbButtonPressed()
    {
        ToggleClimbing();
    }

}
