/*
 * Drives the player's bike each frame. Steering from arrow keys, buttons or tilt moves it sideways
 * within the road limits. Speed rises, falls or settles according to input and fuel, and the bike
 * then moves forward at that speed. Update runs these steps in a set order only while the bike is
 * neither paused nor destroyed. LateUpdate blends the tilt reading into xAxis, which the next
 * UpdatePosition reads. Fuel drains over time; once it drops below zero, a coroutine waits three
 * seconds and ends the game unless a gas pickup has refilled it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerOnBikeController : PlayerVehicleController, PlayerVehicle
{
    [HideInInspector]
    public bool isTest;
        
    public AudioClip engineSound;
    public bool lockFuel;        
    public float fuelMax = 100f;
    private float fuelDropSpeed = 6f;
    private Light headlight;
    [HideInInspector]
    public float currentBonus;
    private Vector3 initPosition;
    [HideInInspector]
    public float roadXLimit = 5.77f;
    public float brakeDeccelerationZ = -10f;
    private float fenceDeccelerationZ = -5f;
    private float deceleration = -2f;
    protected float xAxis;
    private float xAxisLimit = 0.1f;
    protected float maxAccelerometerX;
    protected float minAccelerometerX;
    protected float xSmoothSpeed;
    protected float xRotation;
    protected float yRotation;
    protected float zRotation;
    protected float zRotationFactor = 1.2f;
    private Transform cameraTracker;
    private float startPositionZ;
    public Transform centerTransform;
    public float fuel;
    public float steeringSensitivty;
    private float steeringDeltaMin = 0.002f;
    private float steeringDeltaMax = 0.01f;

    [HideInInspector]
    public int coinsCollected;
    private bool fuelEmpty;


	private void Awake ()
    {
        // Tags the object with the base class TAG so other code can recognise the player.
        tag = TAG;

        // Init finds and attaches audioController, so it must run before the engine clip is
        // assigned on the next line.
        Init();
        audioController.engine.clip = engineSound;

        initPosition = transform.position;
        startPositionZ = transform.position.z;

        // Tilt input is clamped to plus or minus 0.3 before smoothing.
        maxAccelerometerX = 0.3f;
        minAccelerometerX = -maxAccelerometerX;
        xSmoothSpeed = 5f;

        fuel = fuelMax;
    }

    public override void SetupCamera(CameraController cameraController)
    {        
        // The tracker and its camera_position child must exist under the bike; the camera follows
        // camera_position.
        cameraTracker = transform.FindChild("camera_track");
        Transform t = cameraTracker.FindChild("camera_position");
        cameraController.Setup(CameraController.Mode.FOLLOW, t);
    }

    void FixedUpdate()
    {        
        if (state == State.DESTROYED)
            return;
        currentDistance += currentSpeed * Time.deltaTime * .1f;
    }

    public void Update()
    {
        if (state == State.DESTROYED)
        {
            /*once the player is destroyed, the camera tracker keeps moving
            at the current speed, so the traffic vehicles still appear to be driving.*/
            cameraTracker.Translate(0, 0, currentSpeed * Time.deltaTime);
        }
        else if(state == State.PAUSED)
        {
            return;
        }
        else
        {
            // UpdatePosition sets xAxis and currentSpeed, which UpdateRotation, UpdateEngineSound
            // and UpdatePositionZ then read in the same frame.
            UpdatePosition();
            UpdateRotation();
            UpdateEngineSound();
            UpdatePositionZ();
            UpdateCarLights();
            UpdateSpeedometer();
            UpdateFuel();
        }        
    }

    private void UpdateFuel()
    {
        if (lockFuel)
            return;

        // At 6 units per second, a full tank of 100 lasts about 16.7 seconds. The fuelEmpty guard
        // stops a new coroutine from starting every frame while one is waiting.
        fuel -= Time.deltaTime * fuelDropSpeed;
        if (fuel < 0 && !fuelEmpty)
            StartCoroutine(OnFuelEmpty(3f));
    }

    private void UpdatePositionZ()
    {        
        // Translate uses local space by default, so forward motion follows the bike's current yaw.
        transform.Translate(0, 0, currentSpeed * Time.deltaTime);
    }

    public void LateUpdate()
    {
        if (state == State.PAUSED)
        {
            return;
        }

        if (!GameController.TILT_STEERING_ENABLED)
            return;
        
        float accelerometerX = Input.acceleration.x;
        // Example: acceleration.x of 1.0 scales to 0.4 and clamps to 0.3. At a deltaTime of 0.02,
        // xAxis moves 10% of the way toward it. UpdatePosition later clamps xAxis to 0.1.
        accelerometerX *= 0.4f;
        xAxis = Mathf.Lerp(xAxis, Mathf.Clamp(accelerometerX, minAccelerometerX, maxAccelerometerX), xSmoothSpeed * Time.deltaTime);
    }

    /// <summary>
    /// xAxis is the sideways step per frame in world units. It is clamped to plus or minus
    /// xAxisLimit, and the resulting X is clamped to the road.
    /// </summary>
    private void UpdatePosition()
    {
        Vector3 p = transform.position;

        if (isTest)
            DetectKeyboardInput();

        if (UserInput.right)
            xAxis += GetArrowSteeringValue();
        else if (UserInput.left)
            xAxis += -GetArrowSteeringValue();
        else if(!GameController.TILT_STEERING_ENABLED)//Normalize steering if there is no input available
        {            
            // With no input and tilt off, xAxis steps one unit back toward zero and snaps to zero
            // once it is within one step. Example: a step of 0.006 and an xAxis of 0.01 give
            // 0.004, which then becomes 0.
            float d = xAxis < 0 ? GetArrowSteeringValue() : -GetArrowSteeringValue(); 
            xAxis += d;
            if (Mathf.Abs(xAxis) <= GetArrowSteeringValue())
                xAxis = 0;
        }
            

        xAxis = Mathf.Clamp(xAxis, -xAxisLimit, xAxisLimit);
        p.x += xAxis;

        UserInput.throttle = true;
        // Without fuel, only SpeedNormalize runs, so speed decays toward minSpeed whatever the
        // input.
        if (fuel > 0)
        {
            if (UserInput.brake)
            {
                SlowDown();
            }
            else if (UserInput.throttle)
            {
                SpeedUp();
            }
            else
            {
                SpeedNormalize();
            }
        }
        else
            SpeedNormalize();



        // X is set exactly to the limit so the equality tests in UpdateRotation can match.
        if (p.x <= -roadXLimit)
        {
            p.x = -roadXLimit;
        }
        else if (p.x >= roadXLimit)
        {
            p.x = roadXLimit;
        }

        transform.position = p;
        // Distance is the Z travelled since Awake.
        currentDistance = p.z - startPositionZ;
    }

    /// <summary>
    /// Runs only when isTest is set. Up wins over down and right wins over left when both keys of a
    /// pair are held.
    /// </summary>
    private void DetectKeyboardInput()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            UserInput.throttle = true;
            UserInput.brake = false;
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            UserInput.brake = true;
            UserInput.throttle = false;
        }
        else
        {
            UserInput.throttle = false;
            UserInput.brake = false;
        }




        if (Input.GetKey(KeyCode.RightArrow))
        {
            UserInput.right = true;
            UserInput.left = false;
        }
        else if (Input.GetKey(KeyCode.LeftArrow))
        {
            UserInput.left = true;
            UserInput.right = false;
        }
        else
        {
            UserInput.left = false;
            UserInput.right = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "gas")
        {
            // A refill also makes a waiting OnFuelEmpty cancel the game over, because that check
            // sees fuel no longer below zero.
            fuel = fuelMax;
            audioController.crashEnemy.PlayOneShot(audioController.refuelSound);
            // The pickup is deactivated so it cannot trigger again until something reactivates it.
            other.gameObject.SetActive(false);
        }

        if (other.tag == "coin")
        {
            coinsCollected++;
            audioController.crashEnemy.PlayOneShot(audioController.coinSound);
            other.gameObject.SetActive(false);
        }
    }



    /// <summary>
    /// Each speed change adds rate times deltaTime and clamps to minSpeed..maxSpeed. For example,
    /// accelerating at 2 per second takes 11 seconds to go from 10 to 32.
    /// </summary>
    private void SpeedUp()
    {
        currentSpeed = Mathf.Clamp(currentSpeed + accelerationZ * Time.deltaTime, minSpeed, maxSpeed);
    }

    private void SlowDown()
    {
        currentSpeed = Mathf.Clamp(currentSpeed + brakeDeccelerationZ * Time.deltaTime, minSpeed, maxSpeed);
    }

    private void FenceSlowDown()
    {
        currentSpeed = Mathf.Clamp(currentSpeed + fenceDeccelerationZ * Time.deltaTime, minSpeed, maxSpeed);
    }

    private void SpeedNormalize()
    {
        // Decay stops once speed is below minSpeed + 1. With minSpeed 10, speed falls at 2 per
        // second until it is under 11.
        if (currentSpeed < minSpeed + 1)
            return;
        
        currentSpeed = Mathf.Clamp(currentSpeed + deceleration * Time.deltaTime, minSpeed, maxSpeed);
    }

    private void UpdateCarLights()
    {
        if (headlight != null)
            headlight.gameObject.SetActive(UserInput.headlights);
    }

    private void UpdateRotation()
    {
        xRotation = 0;
        // Example: an xAxis of 0.1 at speed 20 gives a yaw of 0.1 × 66 = 6.6 degrees and a roll of
        // −0.1 × 74 = −7.4 degrees.
        yRotation = xAxis * (50 + currentSpeed * 0.8f);
        zRotation = -xAxis * (50 + currentSpeed * zRotationFactor);

        Quaternion playerRotation, cameraRotation;
        // At a road edge, leaning further into that edge is cancelled, so the bike and camera are
        // set straight.
        if (transform.position.x == -roadXLimit && zRotation > 0)
        {
            playerRotation = Quaternion.Euler(Vector3.zero);
            cameraRotation = Quaternion.Euler(Vector3.zero);
        }
        else if (transform.position.x == roadXLimit && zRotation < 0)
        {
            playerRotation = Quaternion.Euler(Vector3.zero);
            cameraRotation = Quaternion.Euler(Vector3.zero);
        }
        else
        {
            playerRotation = Quaternion.Euler(new Vector3(-xRotation, yRotation, zRotation));
            cameraRotation = Quaternion.Euler(new Vector3(-xRotation * 1.5f, yRotation * 1.5f, zRotation * 1.5f));
        }
        // Slerp clamps t to 1, so each rotation is set directly to its target.
        transform.rotation = Quaternion.Slerp(transform.rotation, playerRotation, 2);
        cameraTracker.rotation = Quaternion.Slerp(cameraTracker.rotation, cameraRotation, 2);
    }

    private void UpdateEngineSound()
    {
        // Finds the first gear bound above the speed. Because the last bound is half a gear above
        // maxSpeed and speed is clamped, i stays within the array. gearRatio comes from
        // ReloadVehicleParams, which must run before the first Update.
        int i = 0;
        for (; i < gearRatio.Length; i++)
        {
            if (gearRatio[i] > currentSpeed)
                break;
        }
        float gearMinRatio = 0;
        float gearMaxRatio = 0;
        if (i == 0)
        {
            gearMinRatio = 0;
            gearMaxRatio = gearRatio[i];
        }
        else
        {
            gearMinRatio = gearRatio[i - 1];
            gearMaxRatio = gearRatio[i];
        }
        float pitchRange = gearMaxRatio - gearMinRatio;
        float speedRange = currentSpeed - gearMinRatio;
        // Pitch runs from 1 to 2 across each gear. Example: bounds 12.75 and 18.25 at speed 15
        // give 2.25 / 5.5 + 1 ≈ 1.41.
        float speedEnginePitch = speedRange / pitchRange + 1f;
        audioController.engine.pitch = speedEnginePitch;
    }

    public void Reset()
    {                
        // Only the position is restored; state, speed and fuel keep their values.
        transform.position = initPosition;
    }

    public override void OnCrashed()
    {        
        // Detaching the tracker lets Update keep moving the camera while the bike stops.
        cameraTracker.parent = null;
        audioController.engine.Stop();
        state = State.DESTROYED;
    }

    IEnumerator OnFuelEmpty(float time)
    {
        Log.i("called OnFuelEmpty");
        UIMessage.Show("No fuel!");
        fuelEmpty = true;
        yield return new WaitForSeconds(time);
        // Fuel is checked again after the wait, so a refuel in between clears fuelEmpty and the
        // game goes on.
        if (fuel < 0)
        {
            Log.i("calling gameover");
            OnCrashed();
            FindObjectOfType<GameController>().OnFuelEmptyGameOver();
        }
        else
        {
            Log.i("refueled - cancel game over");
            fuelEmpty = false;
        }
    }

    public float CurrentSpeed()
    {
        return currentSpeed;
    }
    
    public float GetFuelPercentage()
    {
        // Returns a value below zero once fuel has run out.
        return fuel / fuelMax;
    }

    float GetArrowSteeringValue()
    {
        // Sensitivity 0 gives 0.002 per frame and 1 gives 0.01, in a straight line between them.
        // For example, 0.5 gives 0.006.
        return steeringDeltaMin + steeringSensitivty * (steeringDeltaMax - steeringDeltaMin);
    }

    public Transform COM()
    {
        return centerTransform;
    }
}
