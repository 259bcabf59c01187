/*
 * Keeps the first instance's GameObject across scene loads and destroys every later instance in
 * Awake.
 */
using UnityEngine;

public class Singleton : MonoBehaviour
{
    static bool isCreated;

    void Awake()
    {
        if (!isCreated)
        {
            DontDestroyOnLoad(gameObject);
            isCreated = true;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
