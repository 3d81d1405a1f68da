using UnityEngine;

/// <summary>
/// A pooled traffic vehicle. It drives at its speed while NORMAL and gives its slot back to the
/// generator once it leaves range.
/// </summary>
public class TrafficVehicleController : MonoBehaviour
{
    public enum State { PAUSED, NORMAL }
    [HideInInspector]
    public State state;
    [HideInInspector]
    public Transform playerTransform;
    [HideInInspector]
    public TrafficGenerator trafficGenerator;
    public bool TrafficVehiclesOvertakingEnabled = true;
    public float overtakeLookAhead = 10f;
    private int lane;
    private float speed;

    public void setLane(int laneIndex, float x)
    {
        lane = laneIndex;
        Vector3 p = transform.position;
        p.x = x;
        transform.position = p;
    }

    public void SetSpeed(float speed)
    {
        this.speed = speed;
    }

    public void InitializeNormalDirection()
    {
        transform.rotation = Quaternion.Euler(Vector3.zero);
    }

    public void InitializeOppositeDirection()
    {
        transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
    }

    void Update()
    {
        if (state != State.NORMAL)
            return;

        if (TrafficVehiclesOvertakingEnabled)
            Overtake();

        transform.Translate(0, 0, speed * Time.deltaTime);

        float deltaZ = transform.position.z - playerTransform.position.z;
        if (deltaZ > trafficGenerator.aheadRemovingDistance || deltaZ < -trafficGenerator.backRemovingDistance)
            trafficGenerator.onVehicleRemoved(this);
    }

    /// <summary>
    /// Closing on a slower vehicle in this lane, it moves to the first free neighbouring lane.
    /// </summary>
    private void Overtake()
    {
        RaycastHit hit;
        if (!Physics.Raycast(transform.position, Vector3.forward, out hit, overtakeLookAhead))
            return;

        TrafficVehicleController ahead = hit.collider.GetComponent<TrafficVehicleController>();
        if (ahead == null || ahead.speed >= speed)
            return;

        for (int i = lane - 1; i <= lane + 1; i += 2)
        {
            if (i < 0 || i >= TrafficGenerator.LANES.Length)
                continue;

            Vector3 p = new Vector3(TrafficGenerator.LANES[i], transform.position.y, transform.position.z);
            if (!Physics.CheckSphere(p, 2))
            {
                setLane(i, p.x);
                return;
            }
        }
    }

    public void Reset()
    {
        state = State.PAUSED;
        GetComponent<Overtakee>().Reset();
    }
}
