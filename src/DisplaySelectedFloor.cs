using UnityEngine;
using GoogleARCore;

/// <summary>
/// Places the zoo fence and the landing platform lines relative to the calibrated floor,
/// highlighting the part under the camera.
/// </summary>
public class DisplaySelectedFloor : MonoBehaviour {

    //position of virtual floor in the middle
    public Vector3 posMid;
    //actual distance from camera to virtual floor created by Unity
    private float actualDistanceToFloor;
    ///script, that gets distance from camera to virtual floor created by the application
    private DetectDistanceToFloor floorDetector;
    //after this value is set in the beginning (should be once), this script does not affect height of the virtual zoo gates
    private bool didSetStartPos;

    //virtual zoo gates
    private GameObject zaun_left;
    private GameObject zaun_right;

    //objects, that display which virtual floor is selected
    private GameObject selectedFloorLeft;
    private GameObject selectedFloorMid;
    private GameObject selectedFloorRight;

    //script to get actual head height
    private KalibrationHandler kalib;



    // Use this for initialization
    void Start () {

        didSetStartPos = false;
        floorDetector = GameObject.Find("FloorDetector").GetComponent<DetectDistanceToFloor>();
        zaun_left = GameObject.Find("Zaun_Links");
        zaun_right = GameObject.Find("Zaun_Rechts");
        selectedFloorLeft = GameObject.Find("selected_left");
        selectedFloorMid = GameObject.Find("selected_mid");
        selectedFloorRight = GameObject.Find("selected_right");
        kalib = GameObject.Find("Managers").GetComponent<KalibrationHandler>();

    }
	
	// Update is called once per frame
	void Update () {

        //get actual height of the virtual lading-platform's middle part
        if (selectedFloorMid.activeInHierarchy)
        {
            // posMid keeps the last value while the middle part is inactive.
            posMid = GameObject.Find("selected_mid").transform.position;
        }

        //set start position of virtual floor, zoo gate and line objects
        //should be set only once at the first frame kalibration is done
        if (!didSetStartPos && kalib.kalibrationDone)
        {
            //disable all landing-platform's lines
            selectedFloorLeft.transform.position = new Vector3(selectedFloorLeft.transform.position.x, posMid.y, selectedFloorLeft.transform.position.z);
            selectedFloorRight.transform.position = new Vector3(selectedFloorRight.transform.position.x, posMid.y, selectedFloorRight.transform.position.z);
            selectedFloorLeft.SetActive(false);
            selectedFloorMid.SetActive(false);
            selectedFloorRight.SetActive(false);

            // Zero or beyond 2.5 m counts as not read yet, so the detector value is sampled again
            // next frame.
            if (actualDistanceToFloor == 0 || actualDistanceToFloor >2.5f || actualDistanceToFloor < -2.5f)
            {
                //get actual distance to the floor created by unity
                actualDistanceToFloor = floorDetector.distanceToFloor;
            }
            else
            {
                didSetStartPos = true;
            }

        }

        //set zoo-gates' height to actual floor height
        Vector3 posLeft = zaun_left.transform.position;
        Vector3 posRight = zaun_right.transform.position;
        // Example: a height of 1.75 puts the fences at y = -0.70.
        zaun_left.transform.position = new Vector3(posLeft.x, -kalib.calibratedHeight+1.05f, posLeft.z);
        zaun_right.transform.position = new Vector3(posRight.x, -kalib.calibratedHeight + 1.05f, posRight.z);

        //get actual height of the floor/virtual landing platform below current camera position
        Vector3 cam = GameObject.FindGameObjectWithTag("MainCamera").transform.position;    //get position of ARCore camera(ipad)
        // The ray length is capped at 3 by the max distance, not 30.
        RaycastHit[] hits = Physics.RaycastAll(new Ray(cam, Vector3.down * 30), 3);         // send one ray downwards
        for (int i = 0; i < hits.Length; ++i)                                               // loop over objects, hit by the ray
        {
         
            //if it hits the middle part of the landing platform SelectFloor_Mid 
            if (hits[i].collider.name.Contains("Mid"))
            {

                if (selectedFloorRight)
                {
                    selectedFloorRight.SetActive(false);   // set other parts of landing platform inactive                  
                }
                if(selectedFloorLeft)
                {
                    selectedFloorLeft.SetActive(false);
                }

                selectedFloorMid.SetActive(true);           // set middle part of landing platform active
            }

            //if it hits the left part of the landing platform FloorSelect_Left
            if (hits[i].collider.name.Contains("Left"))
            {

                if (selectedFloorMid)
                {
                    selectedFloorMid.SetActive(false);      // set other parts of landing platform inactive  
                }
                 if(selectedFloorRight)
                {
                    selectedFloorRight.SetActive(false);
                }
                selectedFloorLeft.SetActive(true);          // set left part of landing platform active
            }

            //if it hits the right part of the landing platform FloorSelect_Right
            if (hits[i].collider.name.Contains("Right"))
            {
                if (selectedFloorMid)
                {
                    selectedFloorMid.SetActive(false);      // set other parts of landing platform inactive  
                }
                if(selectedFloorLeft)
                {
                    selectedFloorLeft.SetActive(false);
                }
                selectedFloorRight.SetActive(true);         // set right part of landing platform active
            }
        }
    }
}
