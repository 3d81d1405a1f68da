/*
 * Base for player vehicles. It holds speed limits, the current speed and distance, the State, and
 * an AudioController that it attaches to itself. ReloadVehicleParams resets speed to minSpeed and
 * builds gearRatio, which subclasses use for engine pitch. Subclasses override OnCrashed and
 * SetupCamera.
 */
using UnityEngine;

public class PlayerVehicleController : MonoBehaviour
{
    public static string TAG = "player_vehicle";
    public static int GEAR_RATIO_COUNT = 4;
    public enum State { RESUMED, PAUSED, DESTROYED };
    
    [HideInInspector]
    public AudioController audioController;
    [HideInInspector]
    public SpeedometerController speedometer;
    
    public float accelerationZ = 2f;    
    public float minSpeed = 10f;    
    public float maxSpeed = 32f;
    public bool keyboardSteering;
    protected float[] gearRatio;
    [HideInInspector]
    public float currentDistance;
    [HideInInspector]
    public float currentSpeed = 10f;

    public State state;

    public void Init()
    {
        PrepareAudioController();
    }

    public void ReloadVehicleParams()
    {
        currentSpeed = minSpeed;
        CreateGearRatios();
    }

    void CreateGearRatios()
    {
        gearRatio = new float[GEAR_RATIO_COUNT];
        float speedRange = maxSpeed - minSpeed;
        float singleGearRange = speedRange / gearRatio.Length;
        // Example: minSpeed 10 and maxSpeed 32 give a gear width of 5.5 and bounds of 7.25, 12.75,
        // 18.25 and 34.75. The loop fills only the middle entries.
        gearRatio[0] = minSpeed - singleGearRange / 2;
        gearRatio[gearRatio.Length - 1] = maxSpeed + singleGearRange / 2;

        for (int i = 1; i < gearRatio.Length - 1; i++)
        {
            gearRatio[i] = gearRatio[i - 1] + singleGearRange;
        }
    }

    public void PrepareAudioController()
    {
        audioController = FindObjectOfType<AudioController>();
        // Parenting at local zero makes the shared sounds follow this vehicle.
        audioController.transform.parent = transform;
        audioController.transform.localPosition = Vector3.zero;
    }

    public void UpdateSpeedometer()
    {
        if (speedometer == null)
            return;

        speedometer.speed = currentSpeed;
    }

    public virtual void OnOvertakeDone() { }

    public virtual void OnCrashed() { }
    
    public virtual void SetupCamera(CameraController cameraController) { }
}
