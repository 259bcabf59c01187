/*
 * Each frame, finds the Hide object and centres the camera on it, raised by cameraHeight, at z
 * -10. The orthographic view widens to hideCameraSize while it hides.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
    public float cameraHeight = 1.0f;
    public float normalCameraSize = 5.0f;
    public float hideCameraSize = 8.0f;

    void Update()
    {
        Hide penny = Object.FindObjectOfType<Hide>();
        Camera cameraComponent = GetComponent<Camera>();
        if (!cameraComponent)
        {
            Debug.LogError("Player Camera: script is on a non-camera object");
        }

        if (penny)
        {
            transform.position = new Vector3(penny.transform.position.x,
                                             penny.transform.position.y + cameraHeight,
                                             -10.0f);
        }

        if (penny && penny.isHiding)
        {
            cameraComponent.orthographicSize = hideCameraSize;
        }
        else
        {
            cameraComponent.orthographicSize = normalCameraSize;
        }
    }
}
