/*
 * At start, puts each listed traffic vehicle in the lane given at the same index of laneIndexes,
 * which must be at least as long.
 */
using UnityEngine;

public class Tester : MonoBehaviour
{
    public TrafficVehicleController[] targetVehicles;
    public int[] laneIndexes;

    void Start()
    {
        for(int i =0; i<targetVehicles.Length; i++)
        {
            targetVehicles[i].setLane(laneIndexes[i], TrafficGenerator.LANES[laneIndexes[i]]);             
        }
    }
}
