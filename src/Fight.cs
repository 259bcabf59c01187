/*
 * When an object with Cat and one with AnimalControl collide, both are deactivated. A
 * catFightObject copy is then spawned at this position and destroyed after two seconds.
 */
using UnityEngine;

public class Fight : MonoBehaviour
{
    public GameObject catFightObject;

    void OnCollisionEnter2D(Collision2D collision)
    {
        // The test works from either side of the collision.
        if ((collision.collider.gameObject.GetComponent<AnimalControl>() && GetComponent<Cat>()) ||
            (collision.collider.gameObject.GetComponent<Cat>() && GetComponent<AnimalControl>()))
        {
            collision.collider.gameObject.SetActive(false);
            this.gameObject.SetActive(false);


            GameObject fight = Instantiate(catFightObject);
            fight.transform.position = this.transform.position;
            Destroy(fight, 2.0f);
        }
    }
}
