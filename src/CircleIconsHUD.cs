using UnityEngine;
using UnityEngine.UI;

//What script does

//Change the circles above the head depending on the number of done moves with each category
//There are 7 steps between the counter resets
public class CircleIconsHUD : MonoBehaviour
{
    Texture2D circle1, circle2, circle3, circle4, circle5, circle6, circle7;

    HeadPositionManager headScript;

    RawImage circleSquats, circleSideSteps, circleStepUps;
    void Start()
    {
        headScript = GameObject.Find("HeadPositionTracker").GetComponent<HeadPositionManager>();

        circle1 = (Texture2D)Resources.Load("kreis1");
        circle2 = (Texture2D)Resources.Load("kreis2");
        circle3 = (Texture2D)Resources.Load("kreis3");
        circle4 = (Texture2D)Resources.Load("kreis4");
        circle5 = (Texture2D)Resources.Load("kreis5");
        circle6 = (Texture2D)Resources.Load("kreis6");
        circle7 = (Texture2D)Resources.Load("kreis7");

        circleSquats = GameObject.Find("CircleKneebend").GetComponent<RawImage>();
        circleSideSteps = GameObject.Find("CircleSideStep").GetComponent<RawImage>();
        circleStepUps = GameObject.Find("CircleStepUp").GetComponent<RawImage>();
    }

    /// <summary>
    /// Bands of the done/target ratio: 0 gives circle1, (0, 0.3] circle2, up to 0.5 circle3, 0.65
    /// circle4, 0.8 circle5, below 1 circle6, and 1 or more circle7. With 10 targets, 4 done gives
    /// circle3. Exactly 1 matches two checks, and the last one wins with circle7.
    /// </summary>
    private void changeImage(float number, RawImage img, float max)
    {
        // apply image to variable + set it to variable, for none done movements
        if (number / max == 0)
        {
            img.texture = circle1;
        }
        //up to 30% done movements
        if (number / max <= 0.3 && number / max > 0)
        {
            img.texture = circle2;
        }
        //between 30% and 50%
        if (number / max <= 0.5 && number / max > 0.3)
        {
            img.texture = circle3;
        }
        //between 50% and 65%
        if (number / max <= 0.65 && number / max > 0.5)
        {
            img.texture = circle4;
        }
        //between 65% and 80%
        if (number / max <= 0.8 && number / max > 0.65)
        {
            img.texture = circle5;
        }
        // for more then 80% done movements
        if (number / max <= 1 && number / max > 0.8)
        {
            img.texture = circle6;
        }
        // for 100% done movements
        if (number / max >= 1)
        {
            img.texture = circle7;
        }
    }

    void Update()
    {
        // run each frame
        changeImage(headScript.numberOfSquatsDone, circleSquats, ConfigManager.squatTar);
        changeImage(headScript.numberOfSideStepsDone, circleSideSteps, ConfigManager.sideTar);
        changeImage(headScript.numberOfStepUpsDone, circleStepUps, ConfigManager.stepTar);
    }
}
