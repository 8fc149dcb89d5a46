/*
 * Runs a training set in which obstacles come toward the player in waves. OnSelect starts the set,
 * logs it and spawns the first wave, and SpawnObstacle builds each later wave once the obstacle
 * container is empty. Each wave picks a sector with GetNewSector and shows a hint image on the HUD
 * for a fixed time. It then instantiates birds, barrels or one animal through GetNewObstacle,
 * attaches a movement component and logs an event with Position, Lane and Type fields. Start must
 * run first, because it fetches every scene object, texture and audio source the other methods
 * use, and LastSector, bSmall and sCurrentObstacle carry state from one wave to the next.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class TrainingStartButton : MonoBehaviour
{
    public Transform pig;
    public Transform goat;
    public Transform bird1;
    public Transform bird2;
    public Transform cow1;
    public Transform cow2;
    public Transform barrel;

    /// <summary>
    /// Number of sets started; OnSelect adds one per start and writes it into the set-start event,
    /// so the first set logs Count 1.
    /// </summary>
    public float durchGangCount;

    private HeadPositionManager headScript;
    private GameObject startButton, stopButton;
    private AudioSource audioSourceButton;

    //side selection HUD
    private GameObject hudImage;
    private Texture2D texDown, texUp, texLeft, texRight, texLeftRight;

    //obstacle spawner
    private GameObject obstacleSpawner;
    private GameObject obstacleSpawnerLeft;
    private GameObject obstacleSpawnerRight;
    private AudioSource cowAudio, pigAudio, birdAudio, goatAudio, obstacleAudio;

    //storing info
    private LoggingBehaviour logger;

    //other
    private Transform parentTrans;
    private Vector3 posMid;

    // Menu Script
    DisplaySelectedFloor disp;
    /// <summary>
    /// Sector of the previous wave, null before the first; GetNewSector compares against it so top
    /// and bottom never come twice in a row.
    /// </summary>
    string LastSector;
    bool isSpawning;
    /// <summary>
    /// Flips on each GetPigOrCow call; starting true makes the first center animal a cow, the next
    /// a pig or goat, and so on.
    /// </summary>
    bool bSmall = true;


    /// <summary>
    /// Obstacle type of the current wave, set by GetBird, GetPigOrCow or the barrel branch and read
    /// back when the Type field is logged.
    /// </summary>
    private string sCurrentObstacle = "";
    
    // Use this for initialization
    void Start()
    {
        durchGangCount = 0;
        // Every lookup here is by name or tag, so the scene must contain each of these objects or
        // Start stops with a null reference.
        logger = GameObject.Find("Logger").GetComponent<LoggingBehaviour>();
        startButton = GameObject.Find("startButton");
        stopButton = GameObject.Find("stopButton");
        audioSourceButton = startButton.GetComponent<AudioSource>();

        headScript = GameObject.Find("HeadPositionTracker").GetComponent<HeadPositionManager>();

        parentTrans = GameObject.FindGameObjectWithTag("Obstacles").transform;

        texDown = (Texture2D)Resources.Load("down");
        texUp = (Texture2D)Resources.Load("up");
        texLeft = (Texture2D)Resources.Load("left");
        texRight = (Texture2D)Resources.Load("right");
        texLeftRight = (Texture2D)Resources.Load("leftright");
        disp = GameObject.Find("Managers").GetComponent<DisplaySelectedFloor>();

        hudImage = GameObject.FindGameObjectWithTag("HUDImage");

        obstacleSpawner = GameObject.Find("ObstacleSpawner");
        obstacleSpawnerLeft = GameObject.Find("ObstacleSpawnerLeft");
        obstacleSpawnerRight = GameObject.Find("ObstacleSpawnerRight");

        obstacleAudio = GameObject.Find("ObstacleAudioPlayer").GetComponent<AudioSource>();
        cowAudio = GameObject.Find("cowAudio").GetComponent<AudioSource>();
        pigAudio = GameObject.Find("pigAudio").GetComponent<AudioSource>();
        birdAudio = GameObject.Find("birdAudio").GetComponent<AudioSource>();
        goatAudio = GameObject.Find("goatAudio").GetComponent<AudioSource>();
        // The hint image and the stop button start hidden; OnSelect swaps the buttons and
        // DisplayHUD shows the image per wave.
        hudImage.SetActive(false);
        stopButton.SetActive(false);
    }

    /// <summary>
    /// Shows tex on the given image object, waits delay seconds of scaled game time, then hides it
    /// again; each wave starts it as a coroutine.
    /// </summary>
    IEnumerator DisplayHUD(GameObject HUDImage, Texture tex, float delay)
    {
        HUDImage.SetActive(true);
        HUDImage.GetComponent<RawImage>().texture = tex;
        yield return new WaitForSeconds(delay);
        HUDImage.SetActive(false);
    }


    public void OnSelect()
    {
        // Ignored while a set is running, so repeated presses neither reset the counters nor spawn
        // a second wave.
        if (!headScript.trainingStarted)
        {
            // The head tracker's exercise counters are zeroed so each set counts from scratch.
            headScript.numberOfSideStepsDone = 0;
            headScript.numberOfSquatsDone = 0;
            headScript.numberOfStepUpsDone = 0;
            durchGangCount += 1;
            // AddEvent opens the event text, fields are appended, and CloseEvent ends it before
            // the whole string goes to Add; every obstacle event below follows the same pattern.
            string eventString = logger.AddEvent(LoggingBehaviour.EVENTTYPE_SETSTART);
            eventString += "\"Count\": \"" + durchGangCount + "\"\n";
            eventString += logger.CloseEvent();
            logger.Add(eventString);

            headScript.trainingStarted = true;

            audioSourceButton.Play();
            startButton.SetActive(false);
            stopButton.SetActive(true);
            SpawnObstacle();
        }
    }

    /// <summary>
    /// Places a copy of the prefab at the spawner's x and z but at the caller's height y, always
    /// starting from the middle spawner's rotation plus the extra Euler rotation, and parents it
    /// under parent so SpawnObstacle's child count sees it.
    /// </summary>
    Transform GetNewObstacle(Transform type, string name, Transform parent, GameObject currentSpawner, float y, Vector3 localScale, Vector3 rotation)
    {
        Transform spawnedObject = Instantiate(type, new Vector3(currentSpawner.transform.position.x, y, currentSpawner.transform.position.z), obstacleSpawner.transform.rotation);
        spawnedObject.transform.Rotate(rotation);
        spawnedObject.name = name;
        // The name doubles as the tag, so each bar name must be defined as a tag in the project or
        // this assignment throws.
        spawnedObject.tag = name;
        spawnedObject.localScale = localScale;
        spawnedObject.parent = parent;
        return spawnedObject;
    }

    /// <summary>
    /// Draws rand up to 0.25 for top, up to 0.5 for bottom and the rest for center, skipping the
    /// sector used last. With LastSector top, a draw of 0.1 falls through to center, so center wins
    /// 75% and bottom 25%. With LastSector center, draws above 0.5 retry, up to six times, and six
    /// misses (1 in 64) end in center again. Before the first wave the split is 25, 25 and 50%.
    /// </summary>
    string GetNewSector()
    {
        for (int i = 0; i <= 5; i++)
        {
            var rand = UnityEngine.Random.Range(0f, 1f);
            if (rand <= 0.25f && LastSector != ConfigManager.TOP)
            {
                LastSector = ConfigManager.TOP;
                return ConfigManager.TOP;
            }
            else if (rand > 0.25f && rand <= 0.5f && LastSector != ConfigManager.BOTTOM)
            {
                LastSector = ConfigManager.BOTTOM;
                return ConfigManager.BOTTOM;
            }
            else if (LastSector != ConfigManager.CENTER)
            {
                LastSector = ConfigManager.CENTER;
                return ConfigManager.CENTER;
            }
        }
        LastSector = ConfigManager.CENTER;
        return ConfigManager.CENTER;
    }

    /// <summary>
    /// Returns a cow on every other call and a pig or goat on the calls between, each pick 50/50
    /// between its two prefabs, and plays the matching sound at once.
    /// </summary>
    public Transform GetPigOrCow()
    {
        var rand = UnityEngine.Random.Range(0f, 1f);

        if (bSmall)
        {
            sCurrentObstacle = "Cow";
            bSmall = false;
            cowAudio.Play();
            if(rand <= 0.5)
            {
                return cow1;
            }
            else
            {
                return cow2;
            }
        }
        else
        {
            bSmall = true;

            if(rand <= 0.5)
            {
                sCurrentObstacle = "Pig";
                pigAudio.Play();
                return pig;
            }
            else
            {
                sCurrentObstacle = "Goat";
                goatAudio.Play();
                return goat;
            }
        }


    }

    /// <summary>
    /// Picks one of two bird prefabs 50/50 and records the type; the bird sound is played by
    /// SpawnObstacle after the wave is built.
    /// </summary>
    public Transform GetBird()
    {
        sCurrentObstacle = "Bird";
        if (UnityEngine.Random.Range(0f, 1f) <= 0.5)
        {
            return bird1;
        }
        else
        {
            return bird2;
        }
    }
    
    public void SpawnObstacle()
    {
        // Obstacles are parented under parentTrans, so a new wave starts only once every obstacle
        // of the previous wave has left it; isSpawning rejects a call while a wave is being built.
        if (parentTrans.childCount < 1 && !isSpawning)
        {
            isSpawning = true;
            var sector = GetNewSector();

            if (sector == ConfigManager.TOP)
            {
                StartCoroutine(DisplayHUD(hudImage, texDown, ConfigManager.fShowHUDImageTime));
                // Top wave: the same bird in each of the three lanes, each with its own lane's
                // movement component, and the down image on the HUD.
                Vector3 scale = new Vector3(3.2f, 3.2f, 3.2f);
                Vector3 rotation = new Vector3(0, 180, 0);
                float y = 0;
                var bird = GetBird();

                GetNewObstacle(bird, ConfigManager.TOPBAR, parentTrans, obstacleSpawnerLeft, y, scale, rotation).gameObject.AddComponent<MoveTowardPlayerLeft>();
                GetNewObstacle(bird, ConfigManager.TOPBAR, parentTrans, obstacleSpawner, y, scale, rotation).gameObject.AddComponent<MoveTowardPlayer>();
                GetNewObstacle(bird, ConfigManager.TOPBAR, parentTrans, obstacleSpawnerRight, y, scale, rotation).gameObject.AddComponent<MoveTowardPlayerRight>();

                string eventString = logger.AddEvent(LoggingBehaviour.EVENTTYPE_OBSTACLE);
                eventString += "\"Position\": \"Top\",\n";
                eventString += "\"Lane\": \"All\",\n";
                eventString += "\"Type\": \"" + sCurrentObstacle + "\"\n";
                eventString += logger.CloseEvent();
                logger.Add(eventString);
                // The bird sound plays once per top wave here, whereas animal sounds play inside
                // GetPigOrCow when the animal is picked.
                birdAudio.Play();
                isSpawning = false;
                return;
            }

            if(sector == ConfigManager.BOTTOM)
            {
                // new barrel being created 

                StartCoroutine(DisplayHUD(hudImage, texUp, ConfigManager.fShowHUDImageTime));
                Vector3 scale = new Vector3(0.7f, 0.7f, 0.7f);
                Vector3 rotation = Vector3.zero;
                // Barrels sit 0.37 above the floor's middle position from the menu script; a
                // posMid.y of 0 puts them at 0.37.
                float y = disp.posMid.y + 0.37f;

                sCurrentObstacle = "Barrel";
                MoveTowardPlayerLeft leftBarrel = GetNewObstacle(barrel, ConfigManager.BOTTOMBAR, parentTrans, obstacleSpawnerLeft, y, scale, rotation).gameObject.AddComponent<MoveTowardPlayerLeft>();
                // A kinematic Rigidbody lets each barrel take part in trigger and collision events
                // without gravity or forces moving it.
                leftBarrel.gameObject.AddComponent<Rigidbody>().isKinematic= true;
                MoveTowardPlayer middleBarrel = GetNewObstacle(barrel, ConfigManager.BOTTOMBAR, parentTrans, obstacleSpawner, y, scale, rotation).gameObject.AddComponent<MoveTowardPlayer>();
                middleBarrel.gameObject.AddComponent<Rigidbody>().isKinematic = true;
                MoveTowardPlayerRight rightBarrel = GetNewObstacle(barrel, ConfigManager.BOTTOMBAR, parentTrans, obstacleSpawnerRight, y, scale, rotation).gameObject.AddComponent<MoveTowardPlayerRight>();
                rightBarrel.gameObject.AddComponent<Rigidbody>().isKinematic = true;

                string eventString = logger.AddEvent(LoggingBehaviour.EVENTTYPE_OBSTACLE);
                eventString += "\"Position\": \"Bottom\",\n";
                eventString += "\"Lane\": \"All\",\n";
                eventString += "\"Type\": \"" + sCurrentObstacle + "\"\n";
                eventString += logger.CloseEvent();
                logger.Add(eventString);
                obstacleAudio.Play();
                isSpawning = false;
                return;

            } 
            
            if(sector == ConfigManager.CENTER)
            {
                // use raycast to determine which lane the player is standing on
                Vector3 playerPos = GameObject.FindGameObjectWithTag("MainCamera").transform.position;
                // Casts down from the main camera and keeps hits within 3 units; Ray normalizes
                // its direction, so the factor 30 does not lengthen the cast.
                RaycastHit[] hits = Physics.RaycastAll(new Ray(playerPos, Vector3.down * 30), 3);

                Vector3 scale = new Vector3(0.8f, 0.8f, 0.8f);
                Vector3 rotation = new Vector3(0, 180, 0);
                // Animals stand 0.02 above the floor's middle position.
                float y = disp.posMid.y + 0.02f;
                for (int i = 0; i < hits.Length; i++)
                {
                    // The first hit whose collider name contains Mid, Left or Right decides the
                    // lane; hits matching none of these are skipped.
                    if (hits[i].collider.name.Contains("Mid"))
                    {
                        // Player in the middle lane: one animal in that lane and the left-right
                        // image on the HUD.
                        StartCoroutine(DisplayHUD(hudImage, texLeftRight, ConfigManager.fShowHUDImageTime));

                        MoveTowardPlayer animal = GetNewObstacle(GetPigOrCow(), ConfigManager.MIDBAR, parentTrans, obstacleSpawner, y, scale, rotation).gameObject.AddComponent<MoveTowardPlayer>();
                        animal.gameObject.AddComponent<Rigidbody>().isKinematic = true;

                        string eventString = logger.AddEvent(LoggingBehaviour.EVENTTYPE_OBSTACLE);
                        eventString += "\"Position\": \"Center\",\n";
                        eventString += "\"Lane\": \"Middle\",\n";
                        eventString += "\"Type\": \"" + sCurrentObstacle + "\"\n";
                        eventString += logger.CloseEvent();
                        logger.Add(eventString);
                        isSpawning = false;
                        return;
                    }
                    else if (hits[i].collider.name.Contains("Left"))
                    {
                        // Player in the left lane: the animal comes from the left spawner and the
                        // HUD shows the right image; the right-lane branch mirrors this.
                        StartCoroutine(DisplayHUD(hudImage, texRight, ConfigManager.fShowHUDImageTime));

                        MoveTowardPlayer animal = GetNewObstacle(GetPigOrCow(), ConfigManager.LEFTBAR, parentTrans, obstacleSpawnerLeft, y, scale, rotation).gameObject.AddComponent<MoveTowardPlayer>();
                        animal.gameObject.AddComponent<Rigidbody>().isKinematic = true;

                        string eventString = logger.AddEvent(LoggingBehaviour.EVENTTYPE_OBSTACLE);
                        eventString += "\"Position\": \"Center\",\n";
                        eventString += "\"Lane\": \"Left\",\n";
                        eventString += "\"Type\": \"" + sCurrentObstacle + "\"\n";
                        eventString += logger.CloseEvent();
                        logger.Add(eventString);
                        isSpawning = false;
                        return;
                    }
                    else if (hits[i].collider.name.Contains("Right"))
                    {
                        StartCoroutine(DisplayHUD(hudImage, texLeft, ConfigManager.fShowHUDImageTime));

                        MoveTowardPlayer animal = GetNewObstacle(GetPigOrCow(), ConfigManager.RIGHTBAR, parentTrans, obstacleSpawnerRight, y, scale, rotation).gameObject.AddComponent<MoveTowardPlayer>();
                        animal.gameObject.AddComponent<Rigidbody>().isKinematic = true;

                        string eventString = logger.AddEvent(LoggingBehaviour.EVENTTYPE_OBSTACLE);
                        eventString += "\"Position\": \"Center\",\n";
                        eventString += "\"Lane\": \"Right\",\n";
                        eventString += "\"Type\": \"" + sCurrentObstacle + "\"\n";
                        eventString += logger.CloseEvent();
                        logger.Add(eventString);
                        isSpawning = false;
                        return;
                    }
                }
                // No lane is under the player, so another sector is drawn for this wave.
                isSpawning = false;
                // isSpawning was cleared just above because the guard at the top would otherwise
                // reject this recursive call.
                SpawnObstacle();
            }
        }
    }
}
