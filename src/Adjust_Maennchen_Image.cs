using UnityEngine;
using UnityEngine.UI;

//What script does

//Switch the background animation of the headposition depending on the current player height
public class Adjust_Maennchen_Image : MonoBehaviour
{
    Texture2D texNormal, texStepUp, texKnee, texKneebend;

    DetectDistanceToFloor floorDetector;

    HeadPositionManager headScript;

    RawImage raw;
    void Start()
    {
        headScript = GameObject.Find("HeadPositionTracker").GetComponent<HeadPositionManager>();

        texNormal = (Texture2D)Resources.Load("normal");
        texStepUp = (Texture2D)Resources.Load("stepUp");
        texKnee = (Texture2D)Resources.Load("leichtknie");
        texKneebend = (Texture2D)Resources.Load("knie");

        floorDetector = GameObject.Find("FloorDetector").GetComponent<DetectDistanceToFloor>();
        raw = GetComponent<RawImage>();
    }

    void Update()
    {
        //prevent the game from starting when no distance to the floor is detected
        if (floorDetector && floorDetector.distanceToFloor != 0 && headScript.actualDistanceToFloor != 0)
        {
            //determine normalized distance to floor
            float normalized = (floorDetector.distanceToFloor - headScript.offsetHeadHeight) / headScript.kalib.calibratedHeight;

            // switch animation for the man image

            // current headPosition/floor distance < squatDif
            if (normalized < ConfigManager.squatDif)
            {
                raw.texture = texKneebend;
            }

            // current headPosition/floor distance < knee
            else if (normalized < ConfigManager.knee)
            {
                raw.texture = texKnee;
            }
            // current headPosition/floor distance up to normal
            else if (normalized <= ConfigManager.normal)
            {
                raw.texture = texNormal;
            }
            // current headPosition/floor distance > normal
            else if (normalized > ConfigManager.normal)
            {
                raw.texture = texStepUp;
            }
        }
    }
}
