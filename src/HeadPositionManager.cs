using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//What the script does

//This script double checks all parts of the players movement game logic that possibly could be wrong
//Squating, stepp up and stepp down moves are checked and sound feedback is triggered, the number of done moves is counted too
public class HeadPositionManager : MonoBehaviour
{
    public Vector3 headPosition, headRotEuler;
    public Quaternion headRotation;
    public float offsetFloorHeight, offsetHeadHeight;
    public KalibrationHandler kalib;
    public float average;
    public float height;
    public bool trainingStarted;
    public int numberOfSquatsDoneTotal, numberOfSideStepsDoneTotal, numberOfStepUpsDoneTotal;
    public Vector3 cameraStartingPosition;
    public Quaternion cameraStartingRotation;
    public int numberOfSquatsDone, numberOfSideStepsDone, numberOfStepUpsDone;
    public float actualDistanceToFloor;

    GameObject arCoreDevice;

    private bool squating, sideStepped;
    public bool steppedUp;

    Text numberOfKneeBendsTextHUD, numberOfSideStepsHUD, numberOfStepUpsHUD;

    DetectDistanceToFloor floorDetector;
    GameObject hudImage;
    Texture2D thumb;

    bool kneeBendBool, stepUpBool;

    //Different ground level checker
    bool doneOnce1, doneOnce2, doneOnce3, doneOnce4;
    Vector3 camera;
    Ray ray1, ray2, ray3, ray4, ray5;
    float groundHeight1, groundDifference1, groundHeight2, groundDifference2, groundHeight3, groundDifference3, groundHeight4, groundDifference4;

    //Old camera reset
    bool checkOnce;

    AudioSource audioSource;

    // logging
    LoggingBehaviour logger;

    // countdown to start the game after kalibration is done
    float countdown;
    // countdown to start tracking squatting after the game is started
    float startTrackingCountdown;

    // normalized distance to the floor
    float normalizedDistanceToFloor;
    // actual distance to the floor in meter
    float distToFloor;

    void Start()
    {
        arCoreDevice = GameObject.Find("ARCore Device");

        //Only for Debug
        numberOfKneeBendsTextHUD = GameObject.Find("numberOfKneeBendsTextHUD").GetComponent<Text>();
        numberOfSideStepsHUD = GameObject.Find("numberOfSideStepsTextHUD").GetComponent<Text>();
        numberOfStepUpsHUD = GameObject.Find("numberOfStepUpsTextHUD").GetComponent<Text>();

        logger = GameObject.Find("Logger").GetComponent<LoggingBehaviour>();

        audioSource = GetComponent<AudioSource>();
        kalib = GameObject.Find("Managers").GetComponent<KalibrationHandler>();
        floorDetector = GameObject.Find("FloorDetector").GetComponent<DetectDistanceToFloor>();

        hudImage = GameObject.FindGameObjectWithTag("HUDImage");
        thumb = (Texture2D)Resources.Load("thumbs_up");
        countdown = 0.2f;
        startTrackingCountdown = 1f;

        offsetHeadHeight = 0;
        offsetFloorHeight = 0;

        trainingStarted = false;

        cameraStartingPosition = Camera.main.transform.position;
        cameraStartingRotation = Camera.main.transform.rotation;

        checkOnce = true;//Old camera reset

        average = 0;
        height = 0;

        squating = false;
        sideStepped = true;
        steppedUp = false;

        stepUpBool = true;
        kneeBendBool = true;

        headRotEuler = Vector3.zero;

        // repeating log every milliseconds
        // InvokeRepeating(string methodName, float timeDelay, float repeatRate)
        InvokeRepeating("LogPosition", 0.0f, ConfigManager.loggingFrequence);
    }

    /// <summary>
    /// Each frame runs three phases: a short waiting phase after calibration that zeroes the
    /// camera, then pose capture, then move detection once the countdown has gone below zero.
    /// </summary>
    void Update()
    {
        // Waiting mode
        if (kalib.kalibrationDone && countdown > 0)
        {
            // The head height is captured only on the first waiting frame; it becomes the offset
            // subtracted from every later floor distance.
            if (checkOnce)
            {
                offsetHeadHeight = headPosition.y;
                checkOnce = false;
            }
            // The camera and device are forced to the origin during every waiting frame, so
            // tracking restarts from zero once the countdown ends.
            countdown -= Time.deltaTime;
            //Reset step variables, so that camera reades from zero
            Camera.main.transform.position = Vector3.zero;
            arCoreDevice.transform.position = Vector3.zero;
            headPosition = Vector3.zero;
        }

        //Fetch player positiion an get data for background image
        headPosition = Camera.main.transform.position;
        headRotation = Camera.main.transform.rotation;
        headRotEuler = Camera.main.transform.rotation.eulerAngles;

        // A height of zero or beyond 2.5 m either way is treated as not yet measured, and it is
        // refilled from the floor detector.
        if (height == 0 || height > 2.5f || height < -2.5f) { height = floorDetector.distanceToFloor; }

        // Countdown must be strictly below zero; a frame where it is exactly zero runs neither
        // phase.
        if (kalib.kalibrationDone && countdown < 0)
        {
            // Same 2.5 m plausibility check; other scripts treat a zero value here as "floor not
            // detected yet".
            if (actualDistanceToFloor == 0 || actualDistanceToFloor > 2.5f || actualDistanceToFloor < -2.5f)
            { actualDistanceToFloor = floorDetector.distanceToFloor; }//fill with floor of first frame of run

            camera = GameObject.FindGameObjectWithTag("MainCamera").transform.position;

            // Four downward probes: at the head, 3 cm behind and ahead on z, and 0.8 m back on z.
            // Only the first 3 m of each ray is tested.
            ray1 = new Ray(camera, Vector3.down * 30); //Player starting point position
            ray2 = new Ray(new Vector3(camera.x, camera.y, camera.z - 0.03f), Vector3.down * 30);
            ray3 = new Ray(new Vector3(camera.x, camera.y, camera.z + 0.03f), Vector3.down * 30);
            ray4 = new Ray(new Vector3(camera.x, camera.y, camera.z - 0.8f), Vector3.down * 30);

            RaycastHit[] hits1 = Physics.RaycastAll(ray1, 3f);
            float raycastGround1 = 0;
            for (int i = 0; i < hits1.Length; i++)
            {
                // Only colliders whose name contains "spatial" count as ground; other hits leave
                // the reading at zero.
                if (hits1[i].collider.name.Contains("spatial")) //Test name of first contact.. spatial feature mesh
                {
                    raycastGround1 = hits1[i].point.y; //Test fixed height compared to init height
                    // The first nonzero hit becomes the reference height for this probe, because a
                    // zero reading means the mesh has not been built yet.
                    if (!doneOnce1 && raycastGround1 != 0) //Wait until value is not 0
                    {
                        groundHeight1 = hits1[i].point.y; //init height will be 0 if not rendered, so wait for mesh
                        doneOnce1 = true;
                    }
                }
                // This runs for every hit, so a later non-matching hit still recomputes the
                // difference from the last matching reading.
                groundDifference1 = raycastGround1 - groundHeight1; //get difference for hover for size issue
            }

            RaycastHit[] hits2 = Physics.RaycastAll(ray2, 3f);
            float raycastGround2 = 0;
            for (int i = 0; i < hits2.Length; i++)
            {
                if (hits2[i].collider.name.Contains("spatial"))
                {
                    raycastGround2 = hits2[i].point.y;
                    if (!doneOnce2 && raycastGround2 != 0)
                    {
                        groundHeight2 = hits2[i].point.y;
                        doneOnce2 = true;
                    }
                }
                groundDifference2 = raycastGround2 - groundHeight2;
            }

            RaycastHit[] hits3 = Physics.RaycastAll(ray3, 3f);
            float raycastGround3 = 0;
            for (int i = 0; i < hits3.Length; i++)
            {
                if (hits3[i].collider.name.Contains("spatial"))
                {
                    raycastGround3 = hits3[i].point.y;
                    if (!doneOnce3 && raycastGround3 != 0)
                    {
                        groundHeight3 = hits3[i].point.y;
                        doneOnce3 = true;
                    }
                }
                groundDifference3 = raycastGround3 - groundHeight3;
            }

            RaycastHit[] hits4 = Physics.RaycastAll(ray4, 3f);
            float raycastGround4 = 0;
            for (int i = 0; i < hits4.Length; i++)
            {
                if (hits4[i].collider.name.Contains("spatial"))
                {
                    raycastGround4 = hits4[i].point.y;
                    if (!doneOnce4 && raycastGround4 != 0)
                    {
                        groundHeight4 = hits4[i].point.y;
                        doneOnce4 = true;
                    }
                }
                groundDifference4 = raycastGround4 - groundHeight4;
            }

            //set current floor height, at the moment no use
            average = (groundDifference1 + groundDifference2 + groundDifference3 + groundDifference4) / 4; // take average of all my 4 detections

            // Move detection waits one second after the game starts, so the floor distance can
            // settle first.
            startTrackingCountdown -= Time.deltaTime;
            if (startTrackingCountdown < 0) //wait 1s until recapture inital floor distance head position
            {
                // The reference position is refreshed before the height is normalised, so the
                // side-step check uses the previous frame's normalised value.
                UpdateCameraStartingPosition(); //recapture inital all over again

                // normalized calculation between 1 (head position in start position) and 0.5 (head position when sitting)
                // 0.5 because at the squat position the user should be half of the calibrated head position distance to the floor

                // squateing and step ups are normalized by floor distance
                normalizedDistanceToFloor = ((floorDetector.distanceToFloor - offsetHeadHeight) / kalib.calibratedHeight);

                // transform height to real measure ment for logging
                distToFloor = floorDetector.distanceToFloor - offsetHeadHeight;

                // check if user is squatting up or down
                CheckSquatUpAndDown();
                // check if user is stepping up or down
                CheckStepUpAndDown();
            }

            //Debug only
            numberOfKneeBendsTextHUD.text = numberOfSquatsDone.ToString();
            numberOfSideStepsHUD.text = numberOfSideStepsDone.ToString();
            numberOfStepUpsHUD.text = numberOfStepUpsDone.ToString();
        }


    }

    /// <summary>
    /// Runs on a timer set up in Start, separate from Update, so it logs whatever values the last
    /// frame left.
    /// </summary>
    private void LogPosition()
    {
        string entry = logger.AddEvent(LoggingBehaviour.EVENTTYPE_POSITION);
        entry += "\"NormalizedDistanceToFloor\": \"" + normalizedDistanceToFloor + "\",\n";
        entry += "\"ActualDistanceToFloor\": \"" + distToFloor + "\",\n";
        entry += "\"HeadPosition\": \"" + headPosition.ToString("F4") + "\",\n";
        entry += "\"HeadRotation\": \"" + headRotEuler + "\",\n";
        entry += "\"ReferencePosition\": \"" + cameraStartingPosition.ToString("F4") + "\",\n";
        entry += "\"ReferenceRotation\": \"" + cameraStartingRotation.ToString("F4") + "\"\n";
        entry += logger.CloseEvent();
        logger.Add(entry);
    }

    /// <summary>
    /// Each call starts its own coroutine, so an earlier one can hide the image while a newer one
    /// is still showing it.
    /// </summary>
    IEnumerator DisplayHUD(GameObject HUDImage, Texture tex, float delay)
    {
        HUDImage.SetActive(true);
        HUDImage.GetComponent<RawImage>().texture = tex;
        yield return new WaitForSeconds(delay);
        HUDImage.SetActive(false);
    }

    /// <summary>
    /// Counts side steps and re-bases the reference position whenever the head drifts sideways
    /// while standing upright.
    /// </summary>
    void UpdateCameraStartingPosition()//Recapture inital floor distance
    {
        // A yaw of 45–135 or 225–315 degrees means the player faces along x, so side steps are
        // measured on z. Any other yaw measures them on x. Standing height must lie between knee
        // and normal.
        if ((((headRotEuler.y > 45f && headRotEuler.y < 135f) ||
            (headRotEuler.y > 225f && headRotEuler.y < 315f)) &&
            (
            (sideStepped && cameraStartingPosition.z < headPosition.z - ConfigManager.sideDif && normalizedDistanceToFloor > ConfigManager.knee && normalizedDistanceToFloor < ConfigManager.normal) ||
            (sideStepped && cameraStartingPosition.z > headPosition.z + ConfigManager.sideDif && normalizedDistanceToFloor > ConfigManager.knee && normalizedDistanceToFloor < ConfigManager.normal)
            )) ||
            //otherwise side steps go along the x axis
            (!(headRotEuler.y > 45f && headRotEuler.y < 135f) && !(headRotEuler.y > 225f && headRotEuler.y < 315f) &&
            (
            (sideStepped && cameraStartingPosition.x < headPosition.x - ConfigManager.sideDif && normalizedDistanceToFloor > ConfigManager.knee && normalizedDistanceToFloor < ConfigManager.normal) ||
            (sideStepped && cameraStartingPosition.x > headPosition.x + ConfigManager.sideDif && normalizedDistanceToFloor > ConfigManager.knee && normalizedDistanceToFloor < ConfigManager.normal)
            )))
        {
            // sideStepped blocks further counting until ToggleBoolTrue sets it back after 0.85 s.
            sideStepped = false;
            audioSource.Play();
            numberOfSideStepsDone++;
            numberOfSideStepsDoneTotal++;
            StartCoroutine(ToggleBoolTrue(0.85f));
            StartCoroutine(DisplayHUD(hudImage, thumb, 1f));

            string entry = logger.AddEvent(LoggingBehaviour.EVENTTYPE_MOVEMENT);
            entry += "\"Type\" : \"Sidestep\",\n";
            entry += "\"Count\": \"" + numberOfSideStepsDone + "\",\n";
            entry += "\"Direction\": \"-\",\n";
            entry += "\"NormalizedDistanceToFloor\": \"" + normalizedDistanceToFloor + "\",\n";
            entry += "\"ActualDistanceToFloor\": \"" + distToFloor + "\",\n";
            entry += "\"HeadPosition\": \"" + headPosition.ToString("F4") + "\",\n";
            entry += "\"HeadRotation\": \"" + headRotEuler + "\",\n";
            entry += "\"ReferencePosition\": \"" + cameraStartingPosition.ToString("F4") + "\",\n";
            entry += "\"ReferenceRotation\": \"" + cameraStartingRotation.ToString("F4") + "\"\n";
            entry += logger.CloseEvent();
            logger.Add(entry);
        }

        //Put back new HeadPosition as initial after curt movement, allow some errors like up and down movement
        if ((cameraStartingPosition.x < headPosition.x - ConfigManager.headPosDiffTolerance && normalizedDistanceToFloor > ConfigManager.knee && normalizedDistanceToFloor < ConfigManager.normal) || //Rest default to compensate movement, a starting squat stays at half,
            (cameraStartingPosition.x > headPosition.x + ConfigManager.headPosDiffTolerance && normalizedDistanceToFloor > ConfigManager.knee && normalizedDistanceToFloor < ConfigManager.normal) ||

            (cameraStartingPosition.z < headPosition.z - ConfigManager.headPosDiffTolerance && normalizedDistanceToFloor > ConfigManager.knee && normalizedDistanceToFloor < ConfigManager.normal) ||
            (cameraStartingPosition.z > headPosition.z + ConfigManager.headPosDiffTolerance && normalizedDistanceToFloor > ConfigManager.knee && normalizedDistanceToFloor < ConfigManager.normal)
            )
        {
            cameraStartingPosition.x = GameObject.FindGameObjectWithTag("MainCamera").transform.position.x;
            cameraStartingPosition.z = GameObject.FindGameObjectWithTag("MainCamera").transform.position.z;
            cameraStartingRotation = GameObject.FindGameObjectWithTag("MainCamera").transform.rotation;//fetch new starting rotation
        }
    }

    /// <summary>
    /// Completes a step-up cycle. It runs only after CheckIfSteppedUp has set steppedUp, and it
    /// counts the step back down as a second step-up.
    /// </summary>
    void CheckIfSteppedDown() //By comparing [normal] and [stepUpDif]
    {
        //added back rotation to only allow straigt up or down
        if (normalizedDistanceToFloor < ConfigManager.normal && steppedUp &&
            headRotation.x < ConfigManager.offsetHeadRotation && headRotation.x > -ConfigManager.offsetHeadRotation) //Check normalied height, compare to start, and one difference, also avoid forwadr and backwards whrnm hitting the desk
        {

            StartCoroutine(DisplayHUD(hudImage, thumb, ConfigManager.fShowHUDImageTime));

            steppedUp = false;
            stepUpBool = true;
            numberOfStepUpsDone++;
            numberOfStepUpsDoneTotal++;
            audioSource.Play();

            string entry = logger.AddEvent(LoggingBehaviour.EVENTTYPE_MOVEMENT);
            entry += "\"Type\" : \"StepUp\",\n";
            entry += "\"Count\": \"" + numberOfStepUpsDone + "\",\n";
            entry += "\"Direction\": \"" + LoggingBehaviour.JSON_DOWN + "\",\n";
            entry += "\"NormalizedDistanceToFloor\": \"" + normalizedDistanceToFloor + "\",\n";
            entry += "\"ActualDistanceToFloor\": \"" + distToFloor + "\",\n";
            entry += "\"HeadPosition\": \"" + headPosition.ToString("F4") + "\",\n";
            entry += "\"HeadRotation\": \"" + headRotEuler + "\",\n";
            entry += "\"ReferencePosition\": \"" + cameraStartingPosition.ToString("F4") + "\",\n";
            entry += "\"ReferenceRotation\": \"" + cameraStartingRotation.ToString("F4") + "\"\n";
            entry += logger.CloseEvent();
            logger.Add(entry);
        }
    }

    /// <summary>
    /// Only the first frame above normal is counted; stepUpBool blocks repeats until the player
    /// steps back down.
    /// </summary>
    void CheckIfSteppedUp() //By comparing [normal] [minStepUpDif] and [maxStepUpDif]
    {
        //Check if normalized height is higher than normal, also if head movement forwards+backwards is low
        if (normalizedDistanceToFloor > ConfigManager.normal && headRotation.x < ConfigManager.offsetHeadRotation && headRotation.x > -ConfigManager.offsetHeadRotation)
        {

            //Confirm update, rough stepcount, disklay in hud and play sound
            steppedUp = true;

            if (stepUpBool)
            {
                numberOfStepUpsDone++;
                numberOfStepUpsDoneTotal++;

                StartCoroutine(DisplayHUD(hudImage, thumb, ConfigManager.fShowHUDImageTime));
                audioSource.Play();

                string entry = logger.AddEvent(LoggingBehaviour.EVENTTYPE_MOVEMENT);
                entry += "\"Type\" : \"StepUp\",\n";
                entry += "\"StepUpCount\": \"" + numberOfStepUpsDone + "\",\n";
                entry += "\"Direction\": \"" + LoggingBehaviour.JSON_UP + "\",\n";
                entry += "\"NormalizedDistanceToFloor\": \"" + normalizedDistanceToFloor + "\",\n";
                entry += "\"ActualDistanceToFloor\": \"" + distToFloor + "\",\n";
                entry += "\"HeadPosition\": \"" + headPosition.ToString("F4") + "\",\n";
                entry += "\"HeadRotation\": \"" + headRotEuler + "\",\n";
                entry += "\"ReferencePosition\": \"" + cameraStartingPosition.ToString("F4") + "\",\n";
                entry += "\"ReferenceRotation\": \"" + cameraStartingRotation.ToString("F4") + "\"\n";
                entry += logger.CloseEvent();
                logger.Add(entry);
            }
            stepUpBool = false;
        }
    }

    void CheckStepUpAndDown()
    {
        // Order matters: step-up sets steppedUp, so step-down can end the cycle within the same
        // call only after the height falls back under normal.
        CheckIfSteppedUp();
        CheckIfSteppedDown();
    }

    /// <summary>
    /// Down counts once per squat, and the rise in CheckIfSquatUp counts again, so one full squat
    /// adds two to the counters.
    /// </summary>
    void CheckIfSquatDown() //By comparing current height to [squatDif]
    {
        // The lower bound of 0.2 ignores readings far below a plausible squat. The z window is ±2
        // m here but only ±0.2 m on the way up.
        if (headPosition.x > cameraStartingPosition.x - ConfigManager.squatOffsetX && headPosition.x < cameraStartingPosition.x + ConfigManager.squatOffsetX && //Squats only up when player stands still, movement only allowed up and down
            normalizedDistanceToFloor > 0.2 && normalizedDistanceToFloor < ConfigManager.squatDif && //LOWERED   FOr full movement
            headPosition.z > cameraStartingPosition.z - 2f && headPosition.z < cameraStartingPosition.z + 2f &&

            //Player must look straight forward, and not turn his head or something like this
            headRotation.x < ConfigManager.offsetHeadRotation && headRotation.x > -ConfigManager.offsetHeadRotation
            )
        {
            squating = true;
            // kneeBendBool stays false until the player stands back up, so holding the squat
            // counts only once.
            if (kneeBendBool)
            {
                numberOfSquatsDone++;
                numberOfSquatsDoneTotal++;
                audioSource.Play(); //Play Feedback Sound
                StartCoroutine(DisplayHUD(hudImage, thumb, ConfigManager.fShowHUDImageTime));

                string entry = logger.AddEvent(LoggingBehaviour.EVENTTYPE_MOVEMENT);
                entry += "\"Type\" : \"Squat\",\n";
                entry += "\"Count\": \"" + numberOfSquatsDone + "\",\n";
                entry += "\"Direction\": \"" + LoggingBehaviour.JSON_DOWN + "\",\n";
                entry += "\"NormalizedDistanceToFloor\": \"" + normalizedDistanceToFloor + "\",\n";
                entry += "\"ActualDistanceToFloor\": \"" + distToFloor + "\",\n";
                entry += "\"HeadPosition\": \"" + headPosition.ToString("F4") + "\",\n";
                entry += "\"HeadRotation\": \"" + headRotEuler + "\",\n";
                entry += "\"ReferencePosition\": \"" + cameraStartingPosition.ToString("F4") + "\",\n";
                entry += "\"ReferenceRotation\": \"" + cameraStartingRotation.ToString("F4") + "\"\n";
                entry += logger.CloseEvent();
                logger.Add(entry);
            }
            kneeBendBool = false;
        }
    }

    /// <summary>
    /// Needs the squating flag from CheckIfSquatDown. All three quaternion components must lie
    /// within the offset, which is stricter than the check on the way down.
    /// </summary>
    void CheckIfSquatUp() //By comparing current height to [normal]
    {
        //if player goes back up check if he is back up and is normalized height, while only giving slight error tolerance on x,y,z
        if (headPosition.x > cameraStartingPosition.x - ConfigManager.squatOffsetX && headPosition.x < cameraStartingPosition.x + ConfigManager.squatOffsetX && //Squats only up when player stands still, movement only allowed up and down
            normalizedDistanceToFloor > ConfigManager.knee && //LOWERED   FOr full movement
            headPosition.z > cameraStartingPosition.z - 0.2 && headPosition.z < cameraStartingPosition.z + 0.2 &&
            //Player must look straight forward, and not turn his head or something like this
            headRotation.x < ConfigManager.offsetHeadRotation && headRotation.x > -ConfigManager.offsetHeadRotation &&
            headRotation.y < ConfigManager.offsetHeadRotation && headRotation.y > -ConfigManager.offsetHeadRotation &&
            headRotation.z < ConfigManager.offsetHeadRotation && headRotation.z > -ConfigManager.offsetHeadRotation &&
            squating)
        {

            numberOfSquatsDone += 1;
            numberOfSquatsDoneTotal++;
            squating = false;
            kneeBendBool = true;
            StartCoroutine(DisplayHUD(hudImage, thumb, ConfigManager.fShowHUDImageTime));

            string entry = logger.AddEvent(LoggingBehaviour.EVENTTYPE_MOVEMENT);
            entry += "\"Type\" : \"Squat\",\n";
            entry += "\"Count\": \"" + numberOfSquatsDone + "\",\n";
            entry += "\"Direction\": \"" + LoggingBehaviour.JSON_UP + "\",\n";
            entry += "\"NormalizedDistanceToFloor\": \"" + normalizedDistanceToFloor + "\",\n";
            entry += "\"ActualDistanceToFloor\": \"" + distToFloor + "\",\n";
            entry += "\"HeadPosition\": \"" + headPosition.ToString("F4") + "\",\n";
            entry += "\"HeadRotation\": \"" + headRotEuler + "\",\n";
            entry += "\"ReferencePosition\": \"" + cameraStartingPosition.ToString("F4") + "\",\n";
            entry += "\"ReferenceRotation\": \"" + cameraStartingRotation.ToString("F4") + "\"\n";
            entry += logger.CloseEvent();
            logger.Add(entry);

            //Play Feedback Sound
            audioSource.Play();
        }
    }

    void CheckSquatUpAndDown()
    {
        // Down runs before up, so a frame that sets squating can also finish the squat if both
        // height windows overlap.
        CheckIfSquatDown();
        CheckIfSquatUp();
    }

    /// <summary>
    /// Re-enables side-step counting after the given delay.
    /// </summary>
    IEnumerator ToggleBoolTrue(float time)
    {
        yield return new WaitForSeconds(time);
        sideStepped = true;
    }

}
