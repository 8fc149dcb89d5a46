/*
 * Calibrates the player's height once the ARCore controller reports a nonzero floor height. The
 * first such frame derives calibratedHeight from that floor height less the head tracker's floor
 * offset, falls back to the configured default outside 1.5–2 m, and appends it once to the
 * logger's JSON. A countdown then runs each frame; at zero OnSelect marks calibration done, hides
 * the calibration UI and AR objects, and hands the camera's x, z and rotation to
 * HeadPositionManager as its starting pose. Other scripts read calibratedHeight and
 * kalibrationDone.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleARCore.HelloAR;

public class KalibrationHandler : MonoBehaviour
{

    public float calibratedHeight;
    public bool kalibrationDone; //only true if kalibrationDone button is clicked or countdown is 0

    private float countdown;

    private GameObject kalibText;
    private GameObject kalibText2;
    private GameObject kalibImage;
    private GameObject kalibHUD;
    private HelloARController arCore;

    private GameObject pointCloud;
    private GameObject arCoreHandler;
    private Vector3 startRot;
    private Vector3 endRot;
    private GameObject managers;
    private HeadPositionManager head;
    private bool doneOnce;

    private LoggingBehaviour logger;

    // Use this for initialization
    void Start()
    {
        doneOnce = false;
        arCoreHandler = GameObject.Find("ARCore_Controller");
        arCore = GameObject.Find("ARCore_Controller").GetComponent<HelloARController>();
        pointCloud = GameObject.Find("Point Cloud");
        logger = GameObject.Find("Logger").GetComponent<LoggingBehaviour>();
        // Seconds the calibration result stays on screen before OnSelect fires.
        countdown = ConfigManager.calibrationCountdown;
        //set default height
        calibratedHeight = -3;
        kalibText = GameObject.FindWithTag("KalibText");
        kalibText2 = GameObject.FindWithTag("KalibText2");
        kalibImage = GameObject.FindWithTag("KalibImage");
        managers = GameObject.Find("Managers");
        kalibHUD = GameObject.FindWithTag("KalibHUD");
        kalibrationDone = false;
        startRot = Vector3.zero;
        endRot = new Vector3(0, 0, 15000);
        head = GameObject.Find("HeadPositionTracker").GetComponent<HeadPositionManager>();


    }

    public void OnSelect()
    {
        // Set first, so scripts polling this flag see it even though this component is destroyed
        // below.
        kalibrationDone = true;
        kalibHUD.SetActive(false);
        pointCloud.SetActive(false);
        arCoreHandler.SetActive(false);
        // Removes the KalibrationHandler on Managers, which stops these Update calls.
        Destroy(managers.GetComponent<KalibrationHandler>());
        // Only x and z are taken from the camera; the y of cameraStartingPosition is left
        // unchanged.
        head.cameraStartingPosition.x = GameObject.FindGameObjectWithTag("MainCamera").transform.position.x;
        head.cameraStartingPosition.z = GameObject.FindGameObjectWithTag("MainCamera").transform.position.z;
        head.cameraStartingRotation = GameObject.FindGameObjectWithTag("MainCamera").transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        //if floor is detected
        if (arCore.floorHeight != 0)
        {

            // Height is measured only on the first frame a floor is known; later frames just run
            // the countdown.
            if (!doneOnce)
            {
                kalibImage.SetActive(false);
                // Example: floorHeight -1.9 and offset 0.2 give 1.7, kept; floorHeight -0.8 gives
                // 0.6, replaced by 1.75.
                calibratedHeight = (Mathf.Abs(arCore.floorHeight) - head.offsetFloorHeight);
                //if height not correct, set default height
                if (calibratedHeight > 2f || calibratedHeight < 1.5)
                {
                    calibratedHeight = ConfigManager.calibrationDefaultHeight;
                }
                // The Size key check keeps the size from being logged twice, and the closing
                // brackets mark the end of that JSON block.
                if (!logger.loggingJSON.Contains("Size") && calibratedHeight != 0 && calibratedHeight != -3)
                {
                    logger.loggingJSON += "\"Size\": \"" + calibratedHeight.ToString() + "\"\n";
                    logger.loggingJSON += "}],\n";
                }
                doneOnce = true;
            }

            //wait until countdown 0
            countdown -= Time.deltaTime;
            // The cast truncates, so a remaining 4.7 s shows as 4 and the last second shows 0.
            kalibText.GetComponent<Text>().text = ConfigManager.kalibDoneMsg1 + (int)countdown + ConfigManager.kalibDoneMsg2;
            kalibText2.GetComponent<Text>().text = ConfigManager.sizeMsg1 + System.Math.Round(calibratedHeight,2) + ConfigManager.sizeMsg2;
            if (countdown <= 0)
            {

                OnSelect();
            }
        }

        //if no floor is detected show kalib-text
        if (arCore.floorHeight == 0)
        {
            kalibText.GetComponent<Text>().text = ConfigManager.kalibMsg;
        }

        //rotate kalibration image
        if (kalibImage)
        {
            // Vector3.Lerp clamps t, and Time.time counts from app start, so the image spins until
            // 50 s after launch and then stays at -15000 degrees.
            kalibImage.transform.localEulerAngles = Vector3.Lerp(startRot, -endRot, Time.time * 0.02f);
        }
    }
}
