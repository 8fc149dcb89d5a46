/*
 * Clicking start hides the start and info buttons and runs a ten-second countdown in the countdown
 * text; at zero the Change2XR scene is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.XR;
using UnityEngine.UI;

public class StartButton : MonoBehaviour
{
    private readonly float fWaitBeforeLoadScene = 10f;
    private float fTimeLeft;
    private bool bCountdown;
    private Text countdownText;
    private GameObject startButton;
    private GameObject infoButton;

    void Awake()
    {
        countdownText = GameObject.Find("CountdownText").GetComponent<Text>();
        startButton = GameObject.Find("Startbutton");
        infoButton = GameObject.Find("Infobutton");
    }


    // Update is called once per frame
    public void Update()
    {
        if (bCountdown == true)
        {
            fTimeLeft -= Time.deltaTime;
            if (fTimeLeft > 0)
            {
                // The "0" format rounds, so 9.6 seconds left shows 10, and 0 appears only in the
                // last half second.
                this.countdownText.text = fTimeLeft.ToString("0");
            }
            else if (fTimeLeft <= 0)
            {
                this.countdownText.text = "0";
                // Clearing the flag first keeps the scene load from being requested again on later
                // frames.
                bCountdown = false;
                SceneManager.LoadScene("Change2XR");
            }
        }
    }

    public void StartButton_OnClick()
    {
        bCountdown = true;
        fTimeLeft = fWaitBeforeLoadScene;
        startButton.SetActive(false);
        infoButton.SetActive(false);
    }

}
