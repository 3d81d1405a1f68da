using UnityEngine;

public class Log
{
    public static bool isDebug = true;

    public static void i(string message)
    {
        if (isDebug)
            Debug.Log(message);
    }
}
