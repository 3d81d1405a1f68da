using UnityEngine;

public class CameraController : MonoBehaviour
{
    public enum Mode { FOLLOW }
    public Mode mode;
    private Transform target;

    public void Setup(Mode mode, Transform target)
    {
        this.mode = mode;
        this.target = target;
    }

    /// <summary>
    /// Runs after the target has moved this frame.
    /// </summary>
    void LateUpdate()
    {
        if (target == null)
            return;

        if (mode == Mode.FOLLOW)
        {
            transform.position = target.position;
            transform.rotation = target.rotation;
        }
    }
}
