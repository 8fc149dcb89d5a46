/*
 * Selects the start or stop button by gaze dwell. Each frame a ray from the main camera's forward
 * direction is tested; while it hits an object named startButton or stopButton, the cursor turns
 * blue, that button gets its highlight color and a countdown runs down. Once the countdown drops
 * below zero, the matching OnSelect on the Managers object fires and the countdown restarts.
 * Hitting anything else, or nothing, resets the countdown, the cursor and both button colors.
 */
using UnityEngine;
using UnityEngine.UI;
public class TriggerButtonWithGaze : MonoBehaviour
{
    public Material white;
    public Material blue;

    /// <summary>
    /// One countdown is shared by both buttons; it resets only when the gaze leaves both buttons or
    /// a selection fires.
    /// </summary>
    private float countdown;
    private MeshRenderer cursor;
    private Button start;
    private Button stop;
    private TrainingStartButton startButton;
    private TrainingStopButton stopButton;


    void Start()
    {

        countdown = ConfigManager.fButtonTriggerCountdown;

        start = GameObject.Find("startButton").GetComponent<Button>();
        stop = GameObject.Find("stopButton").GetComponent<Button>();
        startButton = GameObject.Find("Managers").GetComponent<TrainingStartButton>();
        stopButton = GameObject.Find("Managers").GetComponent<TrainingStopButton>();
        cursor = GameObject.Find("CursorOffHolograms").GetComponent<MeshRenderer>();

    }



    void Update()
    {

        Transform cam = GameObject.FindGameObjectWithTag("MainCamera").transform;
        Ray ray = new Ray(cam.position, cam.forward * 100);
        Debug.DrawRay(cam.position, cam.forward * 100);

        // Without a distance argument the raycast is unlimited; the 100 only scales the debug
        // line.
        if (Physics.Raycast(ray, out RaycastHit hit))
        {

            if (hit.transform.name == "startButton")
            {

                cursor.material = blue;
                countdown -= Time.deltaTime;
                ColorBlock cb = start.colors;
                cb.normalColor = ConfigManager.beginColStart;
                start.colors = cb;


                // The check is strictly below zero, so with the 2 s setting the gaze must stay
                // slightly over 2 s.
                if (countdown < 0)
                {
                    startButton.OnSelect();
                    // Restarting here means a gaze that stays on the button fires OnSelect again
                    // every countdown period.
                    countdown = ConfigManager.fButtonTriggerCountdown;
                }

            }
            else if (hit.transform.name == "stopButton")
            {
                cursor.material = blue;
                countdown -= Time.deltaTime;
                ColorBlock cb = stop.colors;
                cb.normalColor = ConfigManager.beginColStop;
                stop.colors = cb;


                if (countdown < 0)
                {
                    stopButton.OnSelect();
                    countdown = ConfigManager.fButtonTriggerCountdown;
                }
            }
            else
            {

                // Leaving the buttons restores the normal colors on both, whichever one was
                // highlighted.
                cursor.material = white;
                countdown = ConfigManager.fButtonTriggerCountdown;
                ColorBlock cb = start.colors;
                cb.normalColor = ConfigManager.colStart;
                start.colors = cb;
                ColorBlock cb2 = stop.colors;
                cb2.normalColor = ConfigManager.colStop;
                stop.colors = cb2;

            }
        }
        else
        {
            cursor.material = white;
            countdown = ConfigManager.fButtonTriggerCountdown;
            ColorBlock cb = start.colors;
            cb.normalColor = ConfigManager.colStart;
            start.colors = cb;
            ColorBlock cb2 = stop.colors;
            cb2.normalColor = ConfigManager.colStop;
            stop.colors = cb2;
        }

    }
}
