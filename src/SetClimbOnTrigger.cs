/*
 * Child trigger that sets the parent Move's climb-wall flag on any enter, and clears it along with
 * the animator's isClimbing on any exit; no overlap count is kept, so leaving any one collider
 * clears the flag.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class SetClimbOnTrigger : MonoBehaviour
{
    private Move pennyMove;
    private Animator pennyAnimator;

    private void Start()
    {
        pennyMove = GetComponentInParent<Move>();
        pennyAnimator = pennyMove.GetComponent<Animator>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        pennyMove.SetTouchingClimbWall(true);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        pennyMove.SetTouchingClimbWall(false);
        pennyAnimator.SetBool("isClimbing", false);
    }
}
