/*
 * Pools traffic vehicles. initTraffic creates totalVehiclesCount inactive copies, and each
 * LateUpdate while resumed tries to spawn one in a random lane 30 to 50 units ahead of the player.
 * A spawn happens only if fewer than maxActiveVehicles are active and no collider lies within 6
 * units. GenerateVehicle increments vehicleCount and onVehicleRemoved decrements it, so the count
 * tracks active vehicles. In two-way mode, lanes 0 and 1 carry oncoming traffic.
 */
using UnityEngine;

public class TrafficGenerator : MonoBehaviour
{
    /// <summary>
    /// Raised after each successful spawn, once the vehicle is fully set up.
    /// </summary>
    public delegate void OnTrafficVehicleInitialized(TrafficVehicleController vehicle);
    public event OnTrafficVehicleInitialized OnVehicleInitialized;

    public enum State { PAUSED, RESUMED }
    public bool test;
    public bool IsTwoWay;
    /// <summary>
    /// Four lane centres in X, for lane indexes 0–3.
    /// </summary>
    public static float[] LANES = new float[4] { -5.08f, -1.79f, 1.79f, 5.08f };
    [HideInInspector]
    public Transform playerTransform;
    public TrafficVehicleController[] vehicles;
    public int totalVehiclesCount = 20;
    public int vehicleCount;
    public float minGenerationDistance = 30;
    public float maxGenerationDistance = 50;
    public int maxActiveVehicles = 4;
    public float aheadRemovingDistance = 60;
    public float backRemovingDistance = 10;
    public TrafficVehicleController[] vehiclesPool;
    public State state;

    void Awake()
    {
        vehicleCount = 0;
    }

    private void Start()
    {
        if (test)
            return;

        initTraffic();
    }

    private void initTraffic()
    {
        if (vehicles.Length < 1)
        {
            Log.i("vehicle prefabs not set. exiting");
            // Setting test stops LateUpdate from spawning out of an empty pool.
            test = true;
            return;
        }
        vehiclesPool = new TrafficVehicleController[totalVehiclesCount];
        for (int i = 0; i < totalVehiclesCount; i++)
        {
            // Prefabs are used round-robin. For example, 20 copies of 3 prefabs give 7, 7 and 6.
            int index = i % vehicles.Length;
            Transform vehicle = Instantiate(vehicles[index]).transform;
            vehicle.gameObject.SetActive(false);
            TrafficVehicleController trafficVehicle = vehicle.GetComponent<TrafficVehicleController>();
            // playerTransform must be set before Start; each spawn assigns it again.
            trafficVehicle.playerTransform = playerTransform;
            trafficVehicle.trafficGenerator = this;
            trafficVehicle.state = TrafficVehicleController.State.PAUSED;
            vehiclesPool[i] = trafficVehicle;
        }
    }

    void LateUpdate()
    {
        if (test)
            return;

        if (state == State.PAUSED)
            return;

        // One spawn attempt per frame, with the lane chosen uniformly from 0 to 3.
        GenerateVehicle(Random.Range(0, LANES.Length));
    }

    private void GenerateVehicle(int laneIndex)
    {
        if (vehicleCount >= maxActiveVehicles)
            return;

        // A random slot is tried. If it is active, only the next slot is tried; at the last slot,
        // the attempt is dropped for this frame.
        int index = Random.Range(0, vehiclesPool.Length);
        var vehicle = vehiclesPool[index];
        if (vehicle.gameObject.activeSelf)
        {
            if (index < vehiclesPool.Length - 1)
                vehicle = vehiclesPool[index + 1];
            else
                return;

            if (vehicle.gameObject.activeSelf)
                return;
        }

        vehicle.setLane(laneIndex, LANES[laneIndex]);
        float minZ = playerTransform.position.z + minGenerationDistance;
        float maxZ = playerTransform.position.z + maxGenerationDistance;
        // Example: with the player at Z 100, spawn Z falls between 130 and 150.
        float z = Random.Range(minZ, maxZ);
        Vector3 p = vehicle.transform.position;
        p.z = z;

        // The chosen vehicle is still inactive, so its own collider does not count in this test.
        if (IsPositionAvailable(p))
        {
            vehicle.gameObject.SetActive(true);
            vehicle.transform.position = p;
            // The integer overload gives speeds 10 to 17.
            vehicle.SetSpeed(Random.Range(10, 18));
            vehicle.playerTransform = playerTransform;
            if (IsTwoWay)
            {
                vehicle.TrafficVehiclesOvertakingEnabled = false;

                // Lanes 0 and 1 are the negative-X side.
                if (laneIndex < 2)
                    vehicle.InitializeOppositeDirection();
                else
                    vehicle.InitializeNormalDirection();
            }
            else
                vehicle.InitializeNormalDirection();

            vehicle.state = TrafficVehicleController.State.NORMAL;

            if (OnVehicleInitialized != null)
                OnVehicleInitialized(vehicle);

            vehicleCount++;
        }
        else
        {
            // A failed spot leaves the vehicle in the pool, inactive.
            vehicle.gameObject.SetActive(false);
        }
    }
        
    bool IsPositionAvailable(Vector3 position)
    {                
        return !Physics.CheckSphere(position, 6);                
    }

    /// <summary>
    /// Must be called once per spawned vehicle so vehicleCount keeps matching the number of active
    /// vehicles.
    /// </summary>
    public void onVehicleRemoved(TrafficVehicleController vehicle)
    {
        vehicle.gameObject.SetActive(false);
        vehicle.Reset();
        vehicleCount--;
    }
}
