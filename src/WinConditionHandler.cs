/*
 * Watches the three move counters each frame and, once every one reaches its target, ends the
 * training: it calls the stop button's select handler, shows a green win text and the thumbs-up
 * image, and plays this object's sound.
 */
using UnityEngine;
using UnityEngine.UI;

//What the script does

//Check if all moves have been done and stop the training
//Play out a different sound if the win conidition is met

public class WinConditionHandler : MonoBehaviour
{

    HeadPositionManager headScript;

    /// <summary>
    /// Latches after the first win so the stop call, HUD and sound happen only once, even while the
    /// counters stay at or above their targets.
    /// </summary>
    bool won;

    AudioSource audioSource;

    GameObject hudText, hudImage;
    Texture2D thumb;

    TrainingStopButton trainingStopButton;
    void Start()
    {
        headScript = GameObject.Find("HeadPositionTracker").GetComponent<HeadPositionManager>();

        won = false;
        audioSource = GetComponent<AudioSource>();

        trainingStopButton = GameObject.Find("Managers").GetComponent<TrainingStopButton>();

        hudText = GameObject.FindGameObjectWithTag("HUDText");
        hudImage = GameObject.FindGameObjectWithTag("HUDImage");
        thumb = (Texture2D)Resources.Load("thumbs_up");
    }

    void Update()
    {
        if (headScript.numberOfSideStepsDone >= ConfigManager.sideTar && headScript.numberOfSquatsDone >= ConfigManager.squatTar && headScript.numberOfStepUpsDone >= ConfigManager.stepTar && !won)
        {
            won = true;
            trainingStopButton.OnSelect();

            hudText.SetActive(true);
            hudText.GetComponent<Text>().text = ConfigManager.winMsg;
            // The configured message may hold literal backslash-n pairs, and these become real
            // line breaks.
            hudText.GetComponent<Text>().text = hudText.GetComponent<Text>().text.Replace("\\n", "\n");
            hudText.GetComponent<Text>().color = Color.green;

            hudImage.SetActive(true);
            hudImage.GetComponent<RawImage>().texture = thumb;

            audioSource.Play();
        }
    }
}
