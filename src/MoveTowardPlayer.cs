/*
 * Moves an obstacle toward its goal each frame and handles its outcome. The obstacle's kind is
 * read from the name of the first child of the object tagged Obstacles, which picks the target
 * point, the animation and the looping bar sound. When the head tracker touches the obstacle while
 * training runs and CameraObstacleCollision has flagged no collision, it gives success feedback
 * once. When the obstacle reaches a goal, every obstacle is destroyed, the collision state is
 * reset and TrainingStartButton spawns the next one.
 */
using UnityEngine;
using UnityEngine.UI;





public class MoveTowardPlayer : MonoBehaviour
{

    private HeadPositionManager headScript;
    private CameraObstacleCollision camCol;
    private TrainingStartButton startButton;
    private Transform parentTrans;
    private Vector3 endPosition;
    private GameObject hudImage;
    private Texture2D thumb;
    private AudioSource audioSource;
    /// <summary>
    /// Allows the success feedback once per obstacle; DeleteChildren sets it back.
    /// </summary>
    private bool doOnce;
    private AudioSource obstacleAudio;
    private DisplaySelectedFloor dispSelectedFloor;
    private GameObject goalLeft;
    private GameObject goalRight;
    private GameObject goalCenter;
    private bool passed;
    private AudioSource cowAudio;
    private AudioSource pigAudio;
    private AudioSource birdAudio;
    private AudioSource goatAudio;


    void Start()
    {
        camCol = GameObject.FindWithTag("MainCamera").GetComponent<CameraObstacleCollision>();
        doOnce = true;
        passed = false;
        this.startButton = GameObject.Find("Managers").GetComponent<TrainingStartButton>();
        this.headScript = GameObject.Find("HeadPositionTracker").GetComponent<HeadPositionManager>();
        this.parentTrans = GameObject.FindGameObjectWithTag("Obstacles").transform;
        audioSource = GameObject.Find("ObstacleSpawner").GetComponent<AudioSource>();

        hudImage = GameObject.FindGameObjectWithTag("HUDImage");
        thumb = (Texture2D)Resources.Load("thumbs_up");
        dispSelectedFloor = GameObject.Find("Managers").GetComponent<DisplaySelectedFloor>();
        goalLeft = GameObject.Find("ObstacleGoalLeft");
        goalRight = GameObject.Find("ObstacleGoalRight");
        goalCenter = GameObject.Find("ObstacleGoal");
        obstacleAudio = GameObject.Find("ObstacleAudioPlayer").GetComponent<AudioSource>();

        cowAudio = GameObject.Find("cowAudio").GetComponent<AudioSource>();
        pigAudio = GameObject.Find("pigAudio").GetComponent<AudioSource>();
        birdAudio = GameObject.Find("birdAudio").GetComponent<AudioSource>();
        goatAudio = GameObject.Find("goatAudio").GetComponent<AudioSource>();

    }

    void DisplayThumb()
    {
        hudImage.SetActive(true);
        hudImage.GetComponent<RawImage>().texture = thumb;
        Invoke("HideThumb", ConfigManager.fShowHUDImageTime);
    }

    void HideThumb()
    {

        hudImage.SetActive(false);
    }

    private void StopAudio()
    {
        obstacleAudio.Stop();
        cowAudio.Stop();
        pigAudio.Stop();
        birdAudio.Stop();
        goatAudio.Stop();
    }

    void OnTriggerEnter(Collider other)
    {
        // Success needs contact with the tracker, no collision recorded for this obstacle,
        // feedback not yet given and training started.
        if (other.name.Contains("Tracker") && !GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraObstacleCollision>().collided && doOnce == true && headScript.trainingStarted == true)
        {
            audioSource.Play();
            DisplayThumb();
            doOnce = false;
            passed = true;
            StopAudio();
        }
        if (other.name.Contains("Goal"))
        {
            DeleteChildren();
        }

    }

    void DeleteChildren()
    {

        // With no obstacles under the parent, nothing is reset and no new obstacle is spawned.
        if (parentTrans.childCount >= 1)
        {
            for (int i = parentTrans.childCount; i > 0; --i)
            {
                if (parentTrans.GetChild(i - 1).gameObject)
                {
                    Destroy(parentTrans.GetChild(i - 1).gameObject);
                }
            }
            StopAudio();
            camCol.doneonce = false;
            // Destroy only takes effect at the end of the frame, so the children are detached now
            // to empty the parent before SpawnObstacle runs and before Update reads GetChild(0)
            // again.
            parentTrans.DetachChildren();
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraObstacleCollision>().collided = false;
            this.doOnce = true;
            startButton.SpawnObstacle();
        }
    }


    // Update is called once per frame
    void Update()
    {

        float step;
        // MoveTowards never overshoots; with moveSpeed 2 and a 0.02 s frame the obstacle moves
        // 0.04 units.
        step = ConfigManager.moveSpeed * Time.deltaTime; // calculate distance to move

        // Move

        if (parentTrans.GetChild(0).name == ConfigManager.BOTTOMBAR)
        {
            // Every branch assumes Obstacles has at least one child, since GetChild(0) is read
            // each frame. The bottom bar aims at the center goal, 0.37 above the middle point of
            // the selected floor.
            endPosition = new Vector3(goalCenter.transform.position.x, dispSelectedFloor.posMid.y + 0.37f, goalCenter.transform.position.z);
            // The bar sound loops until success sets passed; passed is never reset on this
            // component.
            if (passed != true && obstacleAudio.isPlaying != true)
            {
                obstacleAudio.Play();
            }
        }
        else if (parentTrans.GetChild(0).name == ConfigManager.TOPBAR)
        {
            // Starts the fly animation on each top-bar object not already in that state, at a
            // playback speed equal to the move speed; the target height is 0.
            foreach (GameObject anim in GameObject.FindGameObjectsWithTag(ConfigManager.TOPBAR))
            {
                if (anim.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("fly") != true)
                {
                    anim.GetComponent<Animator>().applyRootMotion = false;
                    anim.GetComponent<Animator>().speed = ConfigManager.moveSpeed;
                    anim.GetComponent<Animator>().Play("fly");

                }
            }
            endPosition = new Vector3(goalCenter.transform.position.x, 0, goalCenter.transform.position.z);
        }
        else if (parentTrans.GetChild(0).name == ConfigManager.RIGHTBAR)
        {
            // The side and middle obstacles play their Walk animation each frame and aim 0.02
            // above the floor at the matching goal.
            GameObject.FindGameObjectWithTag(ConfigManager.RIGHTBAR).GetComponentInChildren<Animation>().Play("Walk");
            endPosition = new Vector3(goalRight.transform.position.x, dispSelectedFloor.posMid.y + 0.02f, goalRight.transform.position.z);
        }
        else if (parentTrans.GetChild(0).name == ConfigManager.LEFTBAR)
        {
            GameObject.FindGameObjectWithTag(ConfigManager.LEFTBAR).GetComponentInChildren<Animation>().Play("Walk");
            endPosition = new Vector3(goalLeft.transform.position.x, dispSelectedFloor.posMid.y + 0.02f, goalLeft.transform.position.z);
        }
        else if (parentTrans.GetChild(0).name == ConfigManager.MIDBAR)
        {
            GameObject.FindGameObjectWithTag(ConfigManager.MIDBAR).GetComponentInChildren<Animation>().Play("Walk");
            endPosition = new Vector3(goalCenter.transform.position.x, dispSelectedFloor.posMid.y + 0.02f, goalCenter.transform.position.z);
        }
        else
        {
            // Any other obstacle heads for a point at height 0 whose z is 2 less than the camera's
            // starting z.
            endPosition = new Vector3(headScript.cameraStartingPosition.x, 0, headScript.cameraStartingPosition.z - 2f);
        }

        transform.position = Vector3.MoveTowards(transform.position, endPosition, step);
        if (parentTrans.GetChild(0).name == ConfigManager.BOTTOMBAR)
        {
            // Rolls the bottom bar 3 degrees about its local x axis per frame, so the spin rate
            // follows the frame rate: 180 degrees per second at 60 fps.
            transform.Rotate(-3f, 0, 0, Space.Self);
        }
    }




}
