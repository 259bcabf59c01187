/*
 * Destroys itself on any collision, and also destroys the other object if it is on layer 9.
 */
using UnityEngine;

public class Trash : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D collision)
    {
        //Player Layer = 9
        if (collision.gameObject.layer == 9)
        {
            Destroy(collision.gameObject);
        }
        Destroy(this.gameObject);
    }
}
