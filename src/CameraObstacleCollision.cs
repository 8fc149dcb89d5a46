/*
 * Detects collisions between the player's head and obstacles in two ways. One is trigger contact
 * with an obstacle collider. The other, for the bottom bar, is a downward raycast from the main
 * camera together with a low head-to-floor ratio. Each detected collision plays a sound, flashes a
 * red X on the shared HUD image, sets collided, lowers the obstacle audio volume and appends a
 * collision event to the LoggingBehaviour string. MoveTowardPlayer reads collided to withhold
 * success feedback, and it resets collided and doneonce when an obstacle reaches its goal.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraObstacleCollision : MonoBehaviour
{
    /// <summary>
    /// Set when the raycast path counts a bar collision, so later frames over the same bar don't
    /// count it again; MoveTowardPlayer clears it when the obstacle reaches its goal.
    /// </summary>
    public bool doneonce;
    public bool collided;
    GameObject hudImage;
    Texture2D redX;
    /// <summary>
    /// Seconds the camera must stay above the bottom bar before the raycast path can register a
    /// collision.
    /// </summary>
    float lockTime;
    bool locking;
    float timeStamp;
    AudioSource audioSource;
    AudioSource obstacleAudio;
    HeadPositionManager headScript;
    DetectDistanceToFloor floorDetector;

    LoggingBehaviour logger;

    /// <summary>
    /// Running collision number, also used as the key that keeps each collision from being logged
    /// twice.
    /// </summary>
    int collCount;


    void Start()
    {
        
        doneonce = false;
        hudImage = GameObject.FindGameObjectWithTag("HUDImage");
        redX = (Texture2D)Resources.Load("redX");
        collided = false;
        collCount = 0;

        logger = GameObject.Find("Logger").GetComponent<LoggingBehaviour>();

        lockTime = 0.35f;
        locking = false;
        timeStamp = 0;

        audioSource = gameObject.GetComponent<AudioSource>();
        obstacleAudio = GameObject.Find("ObstacleAudioPlayer").GetComponent<AudioSource>();

        headScript = GameObject.Find("HeadPositionTracker").GetComponent<HeadPositionManager>();
        floorDetector = GameObject.Find("FloorDetector").GetComponent<DetectDistanceToFloor>();
    }

    void OnTriggerEnter(Collider other)
    {
        // Colliders whose names contain Goal or Tracker are skipped.
        if (!other.name.Contains("Goal") && !other.name.Contains("Tracker"))
        {
            // Normalize distance between ground and head position
            float normDist    = (floorDetector.distanceToFloor - 0.21f) / headScript.kalib.calibratedHeight;
            float actualDist = floorDetector.distanceToFloor - 0.21f;
            collCount++;

            DisplayX();

            audioSource.Play();
            collided = true;
            obstacleAudio.volume = 0.5f;

            

            string countField = "\"CollisionCount\": \"" + collCount + "\"";
            // The closing quote in the key keeps count 1 from matching count 10, so an entry is
            // appended only if no event with this exact count exists yet; for example, collCount 3
            // searches for "CollisionCount": "3".
            if (!logger.loggingJSON.Contains(countField))
            {
                string entry = logger.AddEvent(LoggingBehaviour.EVENTTYPE_COLLISION);
                entry += "\"CollisionCount\": \"" + collCount + "\",\n";
                entry += "\"Obstacle\": \"" + other.name + "\",\n";
                entry += "\"NormalizedDistanceToFloor\": \"" + normDist + "\",\n";
                entry += "\"ActualDistanceToFloor\": \"" + actualDist + "\",\n";
                entry += "\"HeadPosition\": \"" + headScript.headPosition.ToString("F4") + "\",\n";
                entry += "\"HeadRotation\": \"" + headScript.headRotEuler + "\",\n";
                entry += "\"ReferencePosition\": \"" + headScript.cameraStartingPosition.ToString("F4") + "\",\n";
                entry += "\"ReferenceRotation\": \"" + headScript.cameraStartingRotation.ToString("F4") + "\"\n";
                entry += logger.CloseEvent();
                logger.Add(entry);
            }
        }

    }

    void DisplayX()
    {
        hudImage.SetActive(true);
        hudImage.GetComponent<RawImage>().texture = redX;
        Invoke("HideX", ConfigManager.fShowHUDImageTime);
    }

    void HideX()
    {

        hudImage.SetActive(false);
    }




    void Update()
    {
        Vector3 cameraPosition = GameObject.FindGameObjectWithTag("MainCamera").transform.position;
        RaycastHit hit;
        // A hit on an object tagged as the bottom bar, and not named spatial, starts the lock
        // timer once; any other hit cancels it, and a miss leaves it unchanged.
        if (Physics.Raycast(new Ray(cameraPosition, Vector3.down * 100f), out hit))
        {
            if (!hit.collider.name.Contains("spatial") && hit.transform.tag == ConfigManager.BOTTOMBAR)
            {

                if (locking == false)
                {
                    locking = true;
                    // Example: first seen over the bar at Time.time 12.0 gives timeStamp 12.35, so
                    // the head must still be low 0.35 s later.
                    this.timeStamp = Time.time + lockTime;
                }
            }
            else
            {
                locking = false;
            }
        }

        // Normalize distance between ground and head position
        float normDist = floorDetector.distanceToFloor / headScript.actualDistanceToFloor;
        float actualDist = floorDetector.distanceToFloor;
        // Needs a low head, no step-up, the camera still over the bar and the lock delay elapsed.
        // This can stay true for many frames, so doneonce raises the count once and later frames
        // find the entry already logged.
        if (normDist < ConfigManager.normal && headScript.steppedUp == false && locking == true && Time.time >= timeStamp)
        {

            if (doneonce == false)
            {
                collCount++;
                audioSource.Play();
                doneonce = true;
            }


            string countField = "\"CollisionCount\": \"" + collCount + "\"";
            if (!logger.loggingJSON.Contains(countField))
            {
                string entry = logger.AddEvent(LoggingBehaviour.EVENTTYPE_COLLISION);
                entry += "\"CollisionCount\": \"" + collCount + "\",\n";
                entry += "\"Obstacle\": \"BottomBar\",\n";
                entry += "\"NormalizedDistanceToFloor\": \"" + normDist + "\",\n";
                entry += "\"ActualDistanceToFloor\": \"" + actualDist + "\",\n";
                entry += "\"HeadPosition\": \"" + headScript.headPosition.ToString("F4") + "\",\n";
                entry += "\"HeadRotation\": \"" + headScript.headRotEuler + "\",\n";
                entry += "\"ReferencePosition\": \"" + headScript.cameraStartingPosition.ToString("F4") + "\",\n";
                entry += "\"ReferenceRotation\": \"" + headScript.cameraStartingRotation.ToString("F4") + "\"\n";
                entry += logger.CloseEvent();
                logger.Add(entry);
            }
            DisplayX();


            collided = true;
            obstacleAudio.volume = 0.5f;
            // After registering, a second raycast drops the lock if the camera now sees a spatial
            // mesh or nothing below it.
            cameraPosition = GameObject.FindGameObjectWithTag("MainCamera").transform.position;
            if (Physics.Raycast(new Ray(cameraPosition, Vector3.down * 100f), out hit))
            {
                if (hit.collider.name.Contains("spatial"))
                {
                    locking = false;
                }

            }
            else
            {
                locking = false;
            }
        }

    }


}
