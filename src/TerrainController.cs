/*
 * Keeps the road endless by leapfrogging terrain parts. Reset lays all parts end to end. Update
 * watches the tracker, and once it is 10 units past the end of the part being driven, it moves the
 * next part in the ring behind the frontmost one and resets its pickups.
 * lastActiveTerrainPartIndex marks the frontmost part; the part before it in the ring counts as
 * the one being driven. At least two parts are required.
 */
using UnityEngine;

public class TerrainController : MonoBehaviour
{
    public enum State { PAUSED, RESUMED}
    public Transform trackerTransform;
    public TerrainPart[] terrainParts;
    private int lastActiveTerrainPartIndex;
    private float switchTerrainDeltaZ = 10;
    public State state = State.PAUSED;

    void Start ()
    {
        if (terrainParts.Length < 2)
        {
            Log.i("there must be at least 2 terrain parts");
            gameObject.SetActive(false);
            return;
        }

        if (trackerTransform == null)
            Log.i("tracker not set");

        Reset();
    }

    public void Reset()
    {
        for (int i = 0; i < terrainParts.Length; i++)
        {
            // The first part keeps its start and each later part starts at the previous part's
            // end. The start point's local Z is subtracted so the start point, not the part's
            // origin, lands there.
            float z = (i < 1) ? terrainParts[i].GetStartPositionZ() : terrainParts[i - 1].GetEndPositionZ();
            terrainParts[i].transform.position = new Vector3(terrainParts[i].transform.position.x, terrainParts[i].transform.position.y, z - terrainParts[i].GetStartDelta());
            terrainParts[i].gameObject.SetActive(true);
        }

        lastActiveTerrainPartIndex = 1;
    }

    
	void Update ()
    {
        if (state == State.PAUSED)
            return;

        if (trackerTransform == null)
            return;



        if (trackerTransform.position.z > terrainParts[GetDrivingTerrainIndex()].GetEndPositionZ() + switchTerrainDeltaZ)
        {
            // Example with 3 parts: last is 1 and part 0 is being driven. Passing part 0 moves it
            // to follow part 2, making last 2 and part 1 the driven part. With 2 parts they simply
            // swap.
            int index = (lastActiveTerrainPartIndex + 1) % terrainParts.Length;
            Vector3 p = terrainParts[index].transform.position;
            p.z = terrainParts[lastActiveTerrainPartIndex].GetEndPositionZ() - terrainParts[index].GetStartDelta();
            terrainParts[index].transform.position = p;
            terrainParts[index].gameObject.SetActive(true);
            // Each part needs a Reseter component.
            terrainParts[index].GetComponent<Reseter>().Reset();
            lastActiveTerrainPartIndex = index;
        }
        
    }

    private int GetDrivingTerrainIndex()
    {
        int index = lastActiveTerrainPartIndex - 1;
        // Wraps around, so when last is 0 the driven part is the final one.
        index = (index < 0) ? terrainParts.Length - 1 : index;
        return index;
    }
}
