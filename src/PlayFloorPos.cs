using UnityEngine;

/// <summary>
/// Keeps this object at the calibrated floor, i.e. minus the head height below the camera.
/// </summary>
public class PlayFloorPos : MonoBehaviour {

    ///script, that gets distance from camera to virtual floor created by the application
    private DetectDistanceToFloor floorDetector;
    //script to get actual head height
    private KalibrationHandler kalib;

    // Use this for initialization
    void Start () {
        floorDetector = GameObject.Find("FloorDetector").GetComponent<DetectDistanceToFloor>();
        kalib = GameObject.Find("Managers").GetComponent<KalibrationHandler>();
    }
	
	// Update is called once per frame
	void Update () {    
        // A height of 0 moves the object up to y = 3; the -3 start value instead places it at +3
        // as well.
        if (kalib.calibratedHeight == 0)
        {
            transform.position = new Vector3(transform.position.x, 3, transform.position.z);
        }
        else
        {
            transform.position = new Vector3(transform.position.x, -kalib.calibratedHeight, transform.position.z);

        }

    }
}
