/*
 * FleeFromPlayer logs a message, then sets this object's Patrol to Chasing when a Patrol and a
 * non-hiding Hide are both found.
 */
using UnityEngine;

public class FleeOnHiss : MonoBehaviour
{
    public void FleeFromPlayer()
    {
        Debug.Log("Chasing");

        Hide pennyHiding = Object.FindObjectOfType<Hide>();
        Patrol myPatrol = GetComponent<Patrol>();
        if (myPatrol && pennyHiding && !pennyHiding.isHiding)
        {
            myPatrol.state = Patrol.EnemyState.Chasing;
        }
    }
}
