using UnityEngine;

public class sPassiveRotation : MonoBehaviour 
{
    public enum RotationAxis
    {
        xAxis,
        yAxis,
        zAxis
    }

    /// <summary>
    /// Only the selected axis turns; the others keep their angles.
    /// </summary>
    public RotationAxis axis;
    /// <summary>
    /// Degrees added each frame, not scaled by time: a speed of 1 at 60 fps gives 60 degrees per
    /// second.
    /// </summary>
    public float rotationSpeed;

    // Update is called once per frame
    void Update () 
	{
		if (axis == RotationAxis.xAxis)
            transform.eulerAngles += new Vector3(rotationSpeed, 0, 0);
        
        if (axis == RotationAxis.yAxis)
            transform.eulerAngles += new Vector3(0, rotationSpeed, 0);

        if (axis == RotationAxis.zAxis)
            transform.eulerAngles += new Vector3(0, 0, rotationSpeed);
    }
}
