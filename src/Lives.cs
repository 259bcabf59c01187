/*
 * Holds a life count, starting at three, and an alive flag.
 */
using UnityEngine;

public class Lives : MonoBehaviour
{
    public int lives = 3;
    public bool isAlive = true;
}
