using UnityEngine;

/// <summary>
/// Moves the left-lane copy of a bird or barrel wave toward its lane's goal. Success feedback, the
/// goal and the next wave stay with the middle copy's MoveTowardPlayer.
/// </summary>
public class MoveTowardPlayerLeft : MonoBehaviour
{
    protected string goalName = "ObstacleGoalLeft";
    private GameObject goal;
    private DisplaySelectedFloor dispSelectedFloor;

    void Start()
    {
        goal = GameObject.Find(goalName);
        dispSelectedFloor = GameObject.Find("Managers").GetComponent<DisplaySelectedFloor>();
    }

    // Update is called once per frame
    void Update()
    {
        float step = ConfigManager.moveSpeed * Time.deltaTime; // calculate distance to move

        // birds fly at y 0, barrels roll 0.37 above the selected floor as the middle one does
        float y = name == ConfigManager.BOTTOMBAR ? dispSelectedFloor.posMid.y + 0.37f : 0;
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(goal.transform.position.x, y, goal.transform.position.z), step);
        if (name == ConfigManager.BOTTOMBAR)
        {
            transform.Rotate(-3f, 0, 0, Space.Self);
        }
    }
}
