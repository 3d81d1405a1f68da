/*
 * Marks a road segment's extent with two child points. World Z of these points chains segments
 * together, and the start point's local Z is the offset from the segment's origin to its start.
 */
using UnityEngine;

public class TerrainPart : MonoBehaviour
{    
    public GameObject startPoint;
    public GameObject endPoint;

    public float Length()
    {
        return endPoint.transform.position.z - startPoint.transform.position.z;
    }

    public float GetEndPositionZ()
    {
        return endPoint.transform.position.z;
    }

    public float GetStartPositionZ()
    {
        return startPoint.transform.position.z;
    }

    public float GetStartDelta()
    {
        return startPoint.transform.localPosition.z;
    }
}
