/*
 * Ends a training session when OnSelect is called. It clears trainingStarted, re-arms the obstacle
 * sound, silences all audio and logs a stop event with the duration and the exercise counts from
 * HeadPositionManager. It then hides both buttons, destroys every obstacle under the Obstacles
 * object, plays the button sound and shows the stop message. After fBeforeSwitch2MenuTime seconds,
 * SwitchToMenu writes the JSON log, turns XR off and loads StartMenu. Update times the session as
 * the span during which the start button is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleARCore.HelloAR;
using UnityEngine.XR;

public class TrainingStopButton : MonoBehaviour
{

    private float fDuration;

    private GameObject startButton;
    private GameObject stopButton;

    private AudioSource audioSource;
    private Transform parentTrans;

    private AudioSource obstacleAudio;
    private LoggingBehaviour logger;

    private AudioSource cowAudio;
    private AudioSource pigAudio;
    private AudioSource birdAudio;
    private AudioSource goatAudio;

    private CameraObstacleCollision camCol;
    private GameObject hudImage;
    private HeadPositionManager headScript;
    private GameObject hudText;
    void Awake()
    {
        logger = GameObject.Find("Logger").GetComponent<LoggingBehaviour>();
        headScript = GameObject.Find("HeadPositionTracker").GetComponent<HeadPositionManager>();
        hudImage = GameObject.FindGameObjectWithTag("HUDImage");
        camCol = GameObject.FindWithTag("MainCamera").GetComponent<CameraObstacleCollision>();
        parentTrans = GameObject.FindGameObjectWithTag("Obstacles").transform;
        startButton = GameObject.Find("startButton");
        stopButton = GameObject.Find("stopButton");
        audioSource = startButton.GetComponent<AudioSource>();
        obstacleAudio = GameObject.Find("ObstacleAudioPlayer").GetComponent<AudioSource>();
        cowAudio = GameObject.Find("cowAudio").GetComponent<AudioSource>();
        pigAudio = GameObject.Find("pigAudio").GetComponent<AudioSource>();
        birdAudio = GameObject.Find("birdAudio").GetComponent<AudioSource>();
        goatAudio = GameObject.Find("goatAudio").GetComponent<AudioSource>();
        hudText = GameObject.FindGameObjectWithTag("HUDText");
        fDuration = 0;
    }


    //Measure Training duration
    void Update()
    {
        // The duration grows only while the start button is hidden and resets whenever it is
        // shown, so it counts from the last time it was hidden.
        if (startButton.activeInHierarchy == false)
        {
            fDuration += Time.deltaTime;
        }
        else
        {
            fDuration = 0;
        }

    }
    //Display the Stop-Button
    public void SetStopButtonActive(bool active)
    {
        stopButton.SetActive(active);
    }
    public void SetStartButtonActive(bool active)
    {
        startButton.SetActive(active);
    }

    private void StopAudio(){
        obstacleAudio.Stop();
        cowAudio.Stop();
        pigAudio.Stop();
        birdAudio.Stop();
        goatAudio.Stop();
    }

    public void OnSelect()
    {
        Debug.Log("select stop button");

        headScript.trainingStarted = false;

        camCol.doneonce = false; //allow, that next time ipad hits obstacles, sound is played

        StopAudio();
        hudImage.SetActive(false);

        // The duration is rounded to whole seconds first: 125.7 seconds gives "02:06", and 59.6
        // gives "01:00".
        string minutes = Mathf.Floor(Mathf.Round(fDuration) / 60).ToString("00");
        string seconds = (Mathf.Round(fDuration) % 60).ToString("00");

        // The stop event is built between AddEvent and CloseEvent: each field ends with a comma
        // except the last, StepUps.
        string eventString = logger.AddEvent(LoggingBehaviour.EVENTTYPE_SETSTOP);
        eventString += "\"Duration\": \"" + minutes + ":" + seconds + "\",\n";
        eventString += "\"Squats\": \"" + headScript.numberOfSquatsDone + "\",\n";
        eventString += "\"Sidesteps\": \"" + headScript.numberOfSideStepsDone + "\",\n";
        eventString += "\"StepUps\": \"" + headScript.numberOfStepUpsDone + "\"\n";
        eventString += logger.CloseEvent();

        logger.Add(eventString);

        stopButton.SetActive(false);
        startButton.SetActive(false);

        if (parentTrans.childCount >= 1)
        {
            // Counts down from childCount using i - 1 as the index. Destroy takes effect at the
            // end of the frame, so the indices stay valid during the loop.
            for (int i = parentTrans.childCount; i > 0; --i)
            {
                if (parentTrans.GetChild(i - 1).gameObject)
                {
                    Destroy(parentTrans.GetChild(i - 1).gameObject);
                }

            }
        }

        // The start button's AudioSource gives audible feedback after all other audio was stopped.
        audioSource.Play();

        hudText.SetActive(true);
        hudText.GetComponent<Text>().text = ConfigManager.stopMsg;
        // Turns any literal backslash-n in the message into a real line break.
        hudText.GetComponent<Text>().text = hudText.GetComponent<Text>().text.Replace("\\n", "\n");
        hudText.GetComponent<Text>().color = Color.green;

        // Invoke looks the method up by its name string, so renaming SwitchToMenu without changing
        // this string stops the switch to the menu.
        Invoke("SwitchToMenu", ConfigManager.fBeforeSwitch2MenuTime);
    }

    void SwitchToMenu()
    {
        hudText.SetActive(false);
        // The log is written here, after the stop event was added in OnSelect and before the scene
        // changes.
        logger.WriteJSONFile();
        XRSettings.enabled = false;
        Camera.main.ResetAspect();
        // With XR off, the camera gets the center-eye tracking rotation and its aspect reset
        // before StartMenu loads.
        Camera.main.GetComponent<Transform>().localRotation = InputTracking.GetLocalRotation(XRNode.CenterEye);

        SceneManager.LoadScene("StartMenu");
    }
}
