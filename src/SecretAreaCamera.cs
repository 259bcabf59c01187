/*
 * Zooms a Cinemachine camera's orthographic size between 5 and 10 over two seconds, and multiplies
 * climb speed while the object named Penny is inside this trigger.
 */
using UnityEngine;
using Cinemachine;

public class SecretAreaCamera : MonoBehaviour
{
    public CinemachineVirtualCamera moveCamera;
    public float speedBoostMultiplier = 2.5f;

    private Move penny;
    private float cameraZoomTime = 2f;
    private float minOrtho = 5;
    private float maxOrtho = 10;
    private float zoomTimeRemaining = 2;
    public bool isSpeedBoosted = false;
    private bool lerpingOut = false;

    // Start is called before the first frame update
    void Start()
    {
        penny = FindObjectOfType<Move>();    
    }

    // Update is called once per frame
    void Update()
    {
        zoomTimeRemaining -= Time.deltaTime;
        if (zoomTimeRemaining < 0)
        {
            zoomTimeRemaining = 0;
        }


        if (lerpingOut)
        {
            LerpCameraOut();
        }
        else
        {
            LerpCameraIn();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Penny")
        {
            // Flipping the remaining time keeps the size continuous. With 0.5 s left zooming in,
            // the size is 6.25, and with 1.5 s left zooming out it is also 6.25.
            zoomTimeRemaining = cameraZoomTime - zoomTimeRemaining;
            lerpingOut = true;
            // Enter multiplies and exit divides, so with a multiplier of 2.5 a climb speed of 2
            // becomes 5 and then returns to 2.
            penny.climbSpeed *= speedBoostMultiplier;
            isSpeedBoosted = true;
            Debug.Log("Enter");
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Penny")
        {
            zoomTimeRemaining = cameraZoomTime - zoomTimeRemaining;
            lerpingOut = false;
            penny.climbSpeed /= speedBoostMultiplier;
            isSpeedBoosted = false;
            Debug.Log("Exit");
        }
    }

    private void LerpCameraIn()
    {
        // When the remaining time reaches zero, this settles at size 5, while the out lerp settles
        // at 10.
        float lerpIndex = zoomTimeRemaining / cameraZoomTime;
        moveCamera.m_Lens.OrthographicSize = Mathf.Lerp(minOrtho, maxOrtho, lerpIndex);
    }

    private void LerpCameraOut()
    {
        float lerpIndex = zoomTimeRemaining / cameraZoomTime;
        moveCamera.m_Lens.OrthographicSize = Mathf.Lerp(maxOrtho, minOrtho, lerpIndex);
    }
}
