/*
 * ChasePlayer switches this object's Patrol to Chasing, but only when a Patrol is attached and a
 * Hide exists whose isHiding is false.
 */
using UnityEngine;

public class ChaseOnHiss : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        
    }

    public void ChasePlayer()
    {
        Hide pennyHiding = Object.FindObjectOfType<Hide>();
        Patrol myPatrol = GetComponent<Patrol>();
        if (myPatrol && pennyHiding && !pennyHiding.isHiding)
        {
            myPatrol.state = Patrol.EnemyState.Chasing;
        }
    }
}
