/*
 * Holds a flag that marks a vehicle as already overtaken, and Reset clears it.
 */
using UnityEngine;

public class Overtakee : MonoBehaviour
{
    public bool isOvertaken;

    public void Reset()
    {
        isOvertaken = false;
    }
}
