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
    // The angles are kept here: read back from the rotation, they change form near 90 degrees.
    private Vector3 angles;

    void Start()
    {
        angles = transform.eulerAngles;
    }

    // Update is called once per frame
    void Update () 
	{
		if (axis == RotationAxis.xAxis)
            angles += new Vector3(rotationSpeed, 0, 0);
        
        if (axis == RotationAxis.yAxis)
            angles += new Vector3(0, rotationSpeed, 0);

        if (axis == RotationAxis.zAxis)
            angles += new Vector3(0, 0, rotationSpeed);

        transform.eulerAngles = angles;
    }
}
