/*
 * Shows the sprite for maxTimeAlive seconds after each Play call, then hides it. Update sets the
 * SpriteRenderer from the countdown every frame.
 */
using UnityEngine;

public class ExclamationAnim : MonoBehaviour
{
    public float maxTimeAlive = 1f;
    private float timeAlive = 0f;
    private float animTimeRemaining = 0f;
   
    // Update is called once per frame
    void Update()
    {
        timeAlive += Time.deltaTime;

        animTimeRemaining -= Time.deltaTime;
        if (animTimeRemaining <= 0f)
        {
            GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    public void Play()
    {
        // Calling Play again while visible restarts the full duration.
        animTimeRemaining = maxTimeAlive;
    }
}
