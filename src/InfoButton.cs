/*
 * Loads the Info scene when the info button is clicked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.XR;


public class InfoButton : MonoBehaviour
{

    public void InfoButton_OnClick()
    {
        SceneManager.LoadScene("Info");
    }
}
