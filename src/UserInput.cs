/*
 * Static input flags written by UI buttons or test keys and read each frame by the bike
 * controller.
 */
using UnityEngine;

public class UserInput
{
    public static bool throttle = false;    
    public static bool brake = false;
    public static bool left = false;
    public static bool right = false;
    public static bool headlights = false;

}
