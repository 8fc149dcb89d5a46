/*
 * Loads the StartMenu scene when the back button is clicked, logging around the call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.XR;

public class BackButton : MonoBehaviour
{
    public void BackButton_OnClick()
    {
        Debug.Log("BackButton1");
        SceneManager.LoadScene("StartMenu");
        Debug.Log("BackButton2");
    }

}
