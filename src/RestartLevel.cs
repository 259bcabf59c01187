/*
 * Button handler that loads build index 0, whatever scene is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartLevel : MonoBehaviour
{
    public void RestartLevelButton()
    {
        SceneManager.LoadScene(0);
    }
}
