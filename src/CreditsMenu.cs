/*
 * Its back handler deactivates its own object, closing the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsMenu : MonoBehaviour
{
   
   public void BackButton()
   {
      gameObject.SetActive(false);
   }
}
