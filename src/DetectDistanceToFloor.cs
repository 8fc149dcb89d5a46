/*
 * Each frame, casts a ray down from the main camera and reports the camera's height above the
 * lowest point ever hit on the object named debugFloor.
 */
using UnityEngine;

public class DetectDistanceToFloor : MonoBehaviour {  
    
    //get distance from camera to virtual floor created by the application
    public float distanceToFloor;
    /// <summary>
    /// Starts at 3 and only decreases, so until a hit lands below y = 3, distanceToFloor is the
    /// camera's y minus 3.
    /// </summary>
    private float minY = 3;

    void Update () {
        Vector3 camPos = GameObject.FindGameObjectWithTag("MainCamera").transform.position;
        RaycastHit[] hits = Physics.RaycastAll(new Ray(camPos, Vector3.down * 3), 3);
        for (int i = 0; i < hits.Length; ++i) {
            if (hits[i].collider.gameObject.name == "debugFloor") {
                var correctY = hits[i].point.y;
                if (correctY < minY) {
                    minY = correctY;
                }
            }
        }
        distanceToFloor = camPos.y-minY;
	}
}
