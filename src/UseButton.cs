/*
 * Drives one context button for the player. Each frame it checks a nearby box, then a nearby
 * teleporter, then a climbable wall, and hides the button when none applies, the game is paused or
 * the player is dying. Otherwise it picks the matching sprite. Clicking, or pressing E while the
 * button shows, runs the same priority order on the components found in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UseButton : MonoBehaviour
{
    public Button button;

    private Hide pennyHide;
    private Teleport pennyTel;
    private Move pennyMove;
    private SpawnAtCheckpoint pennySpawn;

    public Sprite JumpInBoxImage;
    public Sprite JumpOutOfBoxImage;
    public Sprite JumpInTeleporterImage;
    public Sprite ClimbImage;
    public Sprite StopClimbImage;

    void Start()
    {
        if (!button)
        {
            Debug.LogError("Set UseButton in inspector");
        }


        // Find objects
        pennyHide = FindObjectOfType<Hide>();
        pennyTel = FindObjectOfType<Teleport>();
        pennyMove = FindObjectOfType<Move>();
        // SpawnAtCheckpoint is read from the same object as Move, so both are expected on the
        // player.
        pennySpawn = pennyMove.GetComponent<SpawnAtCheckpoint>();
    }

    void Update()
    {
        Box nearestBox = pennyHide.GetNearestBoxInRange();
        // Teleport may be absent from a scene; this null check lets the button work without it,
        // unlike Hide and Move.
        Teleporter nearestTeleporter = pennyTel ? pennyTel.GetNearestTeleporterInRange() : null;

        // Show or hide the button as appropriate
        if (!nearestBox && !nearestTeleporter && !pennyMove.IsTouchingClimbWall() || Pause.isPaused || pennySpawn.isDying)
        {
            // Reached when nothing is in range (&& binds before ||), or when the game is paused,
            // or while the player is dying.
            button.gameObject.SetActive(false);
        }
        else
        {
            button.gameObject.SetActive(true);

            // Set the button image
            if (nearestBox)
            {
                // A box wins over a teleporter or a wall, matching the order UseButtonClicked
                // uses.
                if (!pennyHide.isHiding)
                {
                    button.image.sprite = JumpInBoxImage;
                }
                else
                {
                    button.image.sprite = JumpOutOfBoxImage;
                }
            }
            else if (nearestTeleporter)
            {
                button.image.sprite = JumpInTeleporterImage;
            }
            else if (pennyMove.IsTouchingClimbWall())
            {
                if (!pennyMove.m_isClimbing)
                {
                    button.image.sprite = ClimbImage;
                }
                else
                {
                    button.image.sprite = StopClimbImage;
                }
            }
        }

        // Keyboard E does the same as tapping the button, so only while the button shows.
        if (Input.GetKeyDown(KeyCode.E) && button.gameObject.activeSelf) {
            UseButtonClicked();
        }

    }

    public void UseButtonClicked()
    {
        if (!pennyHide)
        {
            Debug.LogError("Could not find a hide script in the scene.");
        }
        if(!pennyTel)
        {
            Debug.Log("No teleport script in scene");
        }

        // Use nearest whatever
        if (pennyHide.GetNearestBoxInRange())
        {
            if (!pennyHide.isHiding)
            {
                pennyHide.HideInNearestBox();
            }
            else
            {
                pennyHide.JumpOutOfBox();
            }
        }
        else if (pennyTel && pennyTel.GetNearestTeleporterInRange())
        {
            pennyTel.TakeNearestTeleporter();
        }
        else if (pennyMove.IsTouchingClimbWall())
        {
            // Toggling lets one button both start and stop climbing, matching the Climb and
            // StopClimb sprites.
            pennyMove.ToggleClimbing();
        }

    }
}
