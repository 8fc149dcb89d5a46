/// <summary>
/// Moves the right-lane copy of a bird or barrel wave toward its lane's goal, as
/// MoveTowardPlayerLeft does for the left lane.
/// </summary>
public class MoveTowardPlayerRight : MoveTowardPlayerLeft
{
    public MoveTowardPlayerRight()
    {
        goalName = "ObstacleGoalRight";
    }
}
