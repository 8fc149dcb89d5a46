using System.Linq;
using UnityEngine;
using UnityEngine.UI;

//What script does

//The slider visualizes the height of the player relative to the floor
//Slider is filled green before the game starts and normal turns into a gradient when the player progresses
public class SliderBehaviour : MonoBehaviour
{
    Slider slider;
    DetectDistanceToFloor floorDetector;
    Image image; //fill

    HeadPositionManager headScript;
    // Use this for initialization
    void Start()
    {
        slider = GetComponent<Slider>();
        floorDetector = GameObject.Find("FloorDetector").GetComponent<DetectDistanceToFloor>(); //flooddetection (+joint)
        // A range of 0.5 to 1.2 of standing height; values outside it are clamped by the slider.
        slider.minValue = 0.5f;
        slider.maxValue = 1.2f;
        image = slider.GetComponentsInChildren<Image>().FirstOrDefault(t => t.name == "Fill");

        headScript = GameObject.Find("HeadPositionTracker").GetComponent<HeadPositionManager>();//kalibrationheight
    }

    void Update()
    {
        //prevent the game from starting when no distance to the floor is detected
        if (floorDetector.distanceToFloor != 0 && headScript.actualDistanceToFloor != 0)
        {
            //Slider act as hub for player height
            slider.value = (floorDetector.distanceToFloor - headScript.offsetHeadHeight) / (headScript.actualDistanceToFloor);
            //Change slider color between red and green depending on actual slider value
            image.color = Color.Lerp(Color.green, Color.red, slider.value - 0.3f);
        }
    }
}
