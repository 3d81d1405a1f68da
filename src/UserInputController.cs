/*
 * UI button handlers that write UserInput flags. Pressing gas or brake clears the other, while
 * releasing clears only its own. Each steering press sets one side, and SteeringReleased clears
 * both.
 */
using UnityEngine;

public class UserInputController : MonoBehaviour
{
    public void GasPressed()
    {
        UserInput.throttle = true;
        UserInput.brake = false;
    }

    public void BrakePressed()
    {
        UserInput.brake = true;
        UserInput.throttle = false;
    }

    public void GasReleased()
    {
        UserInput.throttle = false;
    }

    public void BrakeReleased()
    {
        UserInput.brake = false;
    }

    public void LeftPressed()
    {
        // Right is not cleared here. If both sides are set, UpdatePosition checks right first.
        UserInput.left = true;
    }

    public void RightPressed()
    {
        UserInput.right = true;
    }

    public void SteeringReleased()
    {
        UserInput.left = false;
        UserInput.right = false;
    }
}
