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
        // Starts at zero, below maxTime, so the direction flips on every frame, not once per
        // maxTime.
        if (timeRemaining < maxTime)
        {
            isSpinningCW = !isSpinningCW;
            timeRemaining = maxTime;
        }

        if (isSpinningCW)
        {
            float rotationSpeed = spinRate * Time.deltaTime;
            // Quaternion components are not angles, so the existing rotation is mostly lost and
            // each frame sets only a small z angle.
            transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + rotationSpeed);
        }
        else
        {
            float rotationSpeed = spinRate * Time.deltaTime;
            transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z - rotationSpeed);
        }

    }
}
