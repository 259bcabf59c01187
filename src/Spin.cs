using UnityEngine;

/// <summary>
/// Rocks the object by turning it one way and then the other.
/// </summary>
public class Spin : MonoBehaviour
{
    public float spinRate = 5.0f;
    public float maxTime = 0.5f;
    private float timeRemaining;
    private bool isSpinningCW = true;
    // Update is called once per frame
    void Update()
    {
        timeRemaining -= Time.deltaTime;
        // The direction flips each time the timer runs out, so each way lasts maxTime.
        if (timeRemaining < 0)
        {
            isSpinningCW = !isSpinningCW;
            timeRemaining = maxTime;
        }

        if (isSpinningCW)
        {
            float rotationSpeed = spinRate * Time.deltaTime;
            // Turns from the current angles, so the turn adds up over the frames.
            transform.rotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + rotationSpeed);
        }
        else
        {
            float rotationSpeed = spinRate * Time.deltaTime;
            transform.rotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z - rotationSpeed);
        }

    }
}
