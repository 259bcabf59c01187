/*
 * Hides the hiss button while the player is in a box and shows it otherwise, searching for the
 * Hide component each frame until one exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisableHissButtonWhenHiding : MonoBehaviour
{
    public Button hissButton;

    private Hide pennyHide;

    // Update is called once per frame
    void Update()
    {
        if (!pennyHide)
        {
            pennyHide = FindObjectOfType<Hide>();
        }

        if (pennyHide)
        {
            if (pennyHide.isHiding)
            {
                hissButton.gameObject.SetActive(false);
            }
            else
            {
                hissButton.gameObject.SetActive(true);
            }
        }
    }
}
