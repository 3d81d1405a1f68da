/*
 * Tests that play whole runs of the game. Each test calls Play to start the host and press play,
 * then steps the game with script commands passed to Do (such as "press right" or "wait 2") and
 * checks the bike, the game controller, the traffic, the road and the UI text. Some tests also set
 * fields directly, such as fuel, speed or traffic state, to reach a case quickly. The stored
 * preferences that a test sets before Play decide how that run starts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests : Run
{
    /// <summary>
    /// Found again on each call to Play, so a test that plays twice checks the newer run's objects.
    /// </summary>
    PlayerOnBikeController bike;
    GameController game;
    TrafficGenerator traffic;

    /// <summary>
    /// Looks up the bike, game and traffic only after 0.2 seconds of play, once the play click has
    /// started a run.
    /// </summary>
    void Play(bool editor = false)
    {
        Host.Start(editor);
        Do("click play", "wait 0.2");
        bike = Find<PlayerOnBikeController>();
        game = Find<GameController>();
        traffic = Find<TrafficGenerator>();
    }

    /// <summary>
    /// Stops new traffic and puts a car of the pool beside or ahead of the bike.
    /// </summary>
    TrafficVehicleController Car(int index, float x, float aheadZ)
    {
        // Spawning is paused first, so the generator cannot take or move the pooled car while the
        // test places it.
        traffic.state = TrafficGenerator.State.PAUSED;
        TrafficVehicleController car = traffic.vehiclesPool[index];
        car.gameObject.SetActive(true);
        // The car sits at height 0, aheadZ units ahead of the bike's current z; a negative value
        // would put it behind. Its traffic state is left alone, so callers that need it to drive
        // set NORMAL themselves.
        car.transform.position = new Vector3(x, 0, bike.transform.position.z + aheadZ);
        return car;
    }

    [Fact]
    public void G1_RunStartJoinsTheScene()
    {
        // Choosing tilting before Play shows that the run reads the stored steering option when it
        // starts.
        PrefsHelper.SetInt("prefs_steering", (int) UISteeringOption.Option.TILTING);
        Play();
        Assert.True(GameController.TILT_STEERING_ENABLED);
        Assert.Same(game, bike.GetComponent<Overtaker>().overtakeListener);
        Assert.Same(bike.transform, traffic.playerTransform);
        Assert.Equal(TerrainController.State.RESUMED, Find<TerrainController>().state);
        Assert.True(bike.audioController.engine.isPlaying);
        Assert.False(bike.isTest);
    }

    [Fact]
    public void G2_BikeThrottlesUpAndShowsItsSpeed()
    {
        Play();
        bike.lockFuel = true;
        float pitch = bike.audioController.engine.pitch;
        Do("wait 2");
        Assert.InRange(bike.currentSpeed, 13.5f, 14.5f);
        // The speed label shows the whole part of the speed, so 13.9 shows as "13".
        Assert.Equal(((int) bike.currentSpeed).ToString(), Text("speed"));
        Assert.NotEqual(pitch, bike.audioController.engine.pitch);
        Assert.True(bike.currentDistance > 20);
        Do("wait 20");
        Assert.Equal(bike.maxSpeed, bike.currentSpeed);
    }

    [Fact]
    public void G2_BrakeBeatsThrottleAndEmptyTankCoasts()
    {
        Play();
        Do("wait 3", "press brake", "wait 1");
        // Holding brake for 1 second pins the speed at minSpeed even though the throttle is still
        // running.
        Assert.Equal(bike.minSpeed, bike.currentSpeed);
        Do("release brake", "wait 3");
        float speed = bike.currentSpeed;
        bike.fuel = -50;
        Do("wait 1");
        // With a negative tank the bike is expected to lose about 2 units of speed per second: 1.9
        // to 2.1 over this 1 second wait.
        Assert.InRange(bike.currentSpeed, speed - 2.1f, speed - 1.9f);
    }

    [Fact]
    public void G3_ButtonsSteerAndLeanTheBike()
    {
        Play();
        Do("press right", "wait 0.3");
        Assert.True(bike.transform.position.x > 0.5f);
        // A lean to a negative z angle reads back above 180, because eulerAngles wraps angles into
        // 0 to 360; for example, −10 reads as 350.
        Assert.True(bike.transform.eulerAngles.z > 180);
        Do("release right", "press left", "wait 1.5");
        Assert.True(bike.transform.position.x < 0);
    }

    [Fact]
    public void G3_ArrowKeysSteerInTheEditorAndTiltWhenOn()
    {
        Play(true);
        Do("press RightArrow", "wait 0.3");
        Assert.True(bike.transform.position.x > 0.5f);
        Do("release RightArrow");

        // The second Play starts a new run, so the tilt setting is checked in a run that is not in
        // the editor.
        PrefsHelper.SetInt("prefs_steering", (int) UISteeringOption.Option.TILTING);
        Play();
        Do("tilt -1", "wait 1");
        Assert.True(bike.transform.position.x < -0.5f);
    }

    [Fact]
    public void G3_FenceClampsTheBikeAndDropsTheLean()
    {
        Play();
        Do("press right", "wait 2");
        // Holding right for 2 seconds is long enough to reach the fence, and the check is exact
        // equality, so x is clamped to roadXLimit rather than just slowed near it.
        Assert.Equal(bike.roadXLimit, bike.transform.position.x);
        Assert.Equal(Quaternion.identity.eulerAngles.z, bike.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void G4_GasRefillsAndEmptyTankEndsTheRun()
    {
        Play();
        Do("wait 1");
        Assert.True(bike.fuel < bike.fuelMax);
        GameObject gas = GameObject.Find("gas");
        // The gas is set 3 units ahead and 0.5 units up, so the moving bike reaches it within the
        // 0.2 second wait.
        gas.transform.position = bike.transform.position + new Vector3(0, 0.5f, 3);
        Do("wait 0.2");
        Assert.False(gas.activeSelf);
        // The tank is filled to fuelMax, and burning during the rest of the wait may take at most
        // 1 unit.
        Assert.InRange(bike.fuel, bike.fuelMax - 1, bike.fuelMax);

        bike.fuel = 0.01f;
        Do("wait 0.1");
        Assert.Equal("No fuel!", Text("ui_message_text"));
        // The tank empties within the first 0.1 seconds. The run must still be alive 2.9 seconds
        // after fuel was set and over by 3.1 seconds, which places the grace period at about 3
        // seconds.
        Do("wait 2.8");
        Assert.NotEqual(PlayerVehicleController.State.DESTROYED, bike.state);
        Do("wait 0.2");
        Assert.Equal(PlayerVehicleController.State.DESTROYED, bike.state);
    }

    [Fact]
    public void G4_RefuelDuringGraceCancelsGameOver()
    {
        Play();
        bike.fuel = -1;
        Do("wait 1");
        // Refilling 1 second into the grace period means that, 3 seconds later, the run would
        // already be over if the countdown had gone on.
        bike.fuel = bike.fuelMax;
        Do("wait 3");
        Assert.Equal(PlayerVehicleController.State.RESUMED, bike.state);
        bike.fuel = -1;
        Do("wait 3.1");
        Assert.Equal(PlayerVehicleController.State.DESTROYED, bike.state);
    }

    [Fact]
    public void G5_CoinsAreCountedAndDisappear()
    {
        Play();
        Do("wait 2.5");
        // The first 2.5 seconds of road carry three coins. Each one is both counted and switched
        // off under the "coins" object.
        Assert.Equal(3, bike.coinsCollected);
        Assert.Equal(3, GameObject.Find("coins").transform.Cast<Transform>().Count(c => !c.gameObject.activeSelf));
    }

    [Fact]
    public void G6_TrafficSpawnsAheadOnTheLanes()
    {
        Play();
        int spawned = 0;
        // Runs for every car spawned during the wait. It requires each car to appear 30 to 50
        // units ahead of the bike and exactly on one of the lane x values.
        traffic.OnVehicleInitialized += car =>
        {
            spawned++;
            Assert.InRange(car.transform.position.z - bike.transform.position.z, 30, 50);
            Assert.Contains(car.transform.position.x, TrafficGenerator.LANES);
        };
        Do("wait 3");
        Assert.True(spawned > 0);
        Assert.InRange(traffic.vehiclesPool.Count(v => v.gameObject.activeSelf), 1, traffic.maxActiveVehicles);
        // Distinct finds no repeated entry, so the pool holds totalVehiclesCount separate cars.
        Assert.Equal(traffic.totalVehiclesCount, traffic.vehiclesPool.Distinct().Count());
    }

    [Fact]
    public void G6_TwoWayRoadSendsLanesZeroAndOneTowardTheBike()
    {
        Play();
        traffic.IsTwoWay = true;
        Do("wait 3");
        TrafficVehicleController[] cars = traffic.vehiclesPool.Where(v => v.gameObject.activeSelf).ToArray();
        Assert.NotEmpty(cars);
        foreach (TrafficVehicleController car in cars)
        {
            // Cars with negative x face yaw 180, toward the bike; the others face 0. Overtaking is
            // off for every active car on a two-way road.
            Assert.Equal(car.transform.position.x < 0 ? 180 : 0, car.transform.eulerAngles.y, 2);
            Assert.False(car.TrafficVehiclesOvertakingEnabled);
        }
    }

    [Fact]
    public void G6_CarLeavingRangeFreesItsSlot()
    {
        Play();
        // One unit past aheadRemovingDistance, so a single short step is enough for the car to
        // count as out of range.
        TrafficVehicleController car = Car(0, TrafficGenerator.LANES[0], traffic.aheadRemovingDistance + 1);
        car.state = TrafficVehicleController.State.NORMAL;
        car.GetComponent<Overtakee>().isOvertaken = true;
        int count = traffic.vehicleCount;
        Do("wait 0.02");
        Assert.False(car.gameObject.activeSelf);
        Assert.Equal(count - 1, traffic.vehicleCount);
        // The overtaken flag must be cleared on removal, so the pooled car starts clean when it is
        // used again.
        Assert.False(car.GetComponent<Overtakee>().isOvertaken);
    }

    [Fact]
    public void G6_FasterCarOvertakesOnAOneWayRoad()
    {
        Play();
        TrafficVehicleController slow = Car(0, TrafficGenerator.LANES[1], 40);
        // The faster car starts 8 units behind the slower one on the same lane, so it catches up
        // and has to pull out.
        TrafficVehicleController fast = Car(1, TrafficGenerator.LANES[1], 32);
        foreach (TrafficVehicleController car in new[] { slow, fast })
        {
            car.setLane(1, TrafficGenerator.LANES[1]);
            car.InitializeNormalDirection();
            car.state = TrafficVehicleController.State.NORMAL;
        }
        slow.SetSpeed(10);
        fast.SetSpeed(17);
        float slowZ = slow.transform.position.z;
        Do("wait 0.1");
        // At speed 10 for 0.1 seconds the slow car moves 10 × 0.1 = 1 unit forward and keeps its
        // lane. The fast car must have left lane 1.
        Assert.Equal(slowZ + 1, slow.transform.position.z, 3);
        Assert.Equal(TrafficGenerator.LANES[1], slow.transform.position.x);
        Assert.NotEqual(TrafficGenerator.LANES[1], fast.transform.position.x);
    }

    [Fact]
    public void G7_CloseCallCountsOnceAboveTheThresholdUntilReset()
    {
        Play();
        // x 1.5 with aheadZ 0 puts the car right beside the bike. At the run's early speed this is
        // not yet a close call.
        TrafficVehicleController car = Car(0, 1.5f, 0);
        Do("wait 0.1");
        Assert.Equal(0, game.closeCalls);

        bike.currentSpeed = 30;
        Do("wait 0.1");
        Assert.Equal(1, game.closeCalls);

        // Reporting the car as removed resets its state, so the same pooled car placed on the
        // other side at x −1.5 counts again.
        traffic.onVehicleRemoved(car);
        Car(0, -1.5f, 0);
        Do("wait 0.1");
        Assert.Equal(2, game.closeCalls);
    }

    [Fact]
    public void G8_GameOverKeepsTheBestAndAddsCoins()
    {
        // The wallet starts at $10, so the run's 4 coins should show as $14 back on the menu.
        PrefsHelper.AddMoney(10);
        Play();
        game.closeCalls = 5;
        bike.coinsCollected = 4;
        bike.fuel = -1;
        Do("wait 5.1");
        // 5.1 seconds covers the grace period after the tank empties and the return to scene 0.
        Assert.Equal(0, SceneManager.activeIndex);
        Assert.Equal("BEST: 5 CLOSE CALLS", Text("best"));
        Assert.Equal("$" + (10 + bike.coinsCollected), Text("money"));

        Play();
        game.closeCalls = 3;
        bike.fuel = -1;
        Do("wait 5.1");
        // A later run with fewer close calls (3 against 5) must not lower the stored best.
        Assert.Equal("BEST: 5 CLOSE CALLS", Text("best"));
    }

    [Fact]
    public void G9_RoadPiecesRecycleAheadWithTheirPickups()
    {
        Play();
        TerrainController road = Find<TerrainController>();
        GameObject gas = road.terrainParts[0].GetComponent<Reseter>().objectsToActivate[0];
        gas.SetActive(false);
        // Moving the bike to z 225 makes the first road piece recycle; it must then start at z
        // 300, with its gas and coins switched back on.
        bike.transform.position = new Vector3(0, 0, 225);
        Do("wait 0.1");
        Assert.Equal(300, road.terrainParts[0].GetStartPositionZ(), 3);
        Assert.True(gas.activeSelf);
        // Only the coin holders that are active after recycling are checked, and each of them must
        // have every coin visible again.
        foreach (GameObject holder in road.terrainParts[0].GetComponent<Reseter>().coinHolders.Where(h => h.activeSelf))
            Assert.All(holder.transform.Cast<Transform>(), c => Assert.True(c.gameObject.activeSelf));
    }

    [Fact]
    public void G9_RoadOfOnePieceTurnsItselfOff()
    {
        Play();
        TerrainController road = new GameObject("short_road").AddComponent<TerrainController>();
        // A road with only one piece has nothing to recycle into, so the controller must switch
        // its own object off.
        road.terrainParts = new[] { Find<TerrainPart>() };
        Do("wait 0.02");
        Assert.False(road.gameObject.activeSelf);
    }

    [Fact]
    public void G10_CameraFollowsAndKeepsMovingAfterTheRun()
    {
        Play();
        Transform camera = Find<CameraController>().transform;
        Do("wait 0.5");
        Assert.Equal(bike.transform.FindChild("camera_track").FindChild("camera_position").position.z, camera.position.z, 3);
        bike.OnCrashed();
        float bikeZ = bike.transform.position.z, cameraZ = camera.position.z;
        Do("wait 0.5");
        // After a crash the bike stays still, but the camera must go on more than 4 units in 0.5
        // seconds.
        Assert.Equal(bikeZ, bike.transform.position.z);
        Assert.True(camera.position.z > cameraZ + 4);
    }

    [Fact]
    public void O1_PickupsSpinOnOneAxis()
    {
        Play();
        Transform gas = GameObject.Find("gas").transform;
        Do("wait 0.5");
        // 60 degrees of yaw after 0.5 seconds is 120 degrees per second, with no tilt on x.
        Assert.Equal(60, gas.eulerAngles.y, 2);
        Assert.Equal(0, gas.eulerAngles.x, 2);

        sPassiveRotation spin = gas.GetComponent<sPassiveRotation>();
        spin.axis = sPassiveRotation.RotationAxis.xAxis;
        Do("wait 1");
        // After one second on the x axis the pitch reaches 120 on top of the 60 of yaw. The check
        // compares a quaternion component because eulerAngles.x comes from an arcsine, lies within
        // ±90, and cannot read back 120.
        Assert.Equal(Quaternion.Euler(new Vector3(120, 60, 0)).x, gas.rotation.x, 3);
    }

    [Fact]
    public void O2_TesterPutsCarsOnTheirLanes()
    {
        Play();
        traffic.state = TrafficGenerator.State.PAUSED;
        Tester tester = new GameObject("tester").AddComponent<Tester>();
        tester.targetVehicles = traffic.vehiclesPool.Take(2).ToArray();
        // The first pooled car goes to lane 3 and the second to lane 0. Traffic is paused above,
        // so no new spawn can take or move them.
        tester.laneIndexes = new[] { 3, 0 };
        Do("wait 0.02");
        Assert.Equal(TrafficGenerator.LANES[3], traffic.vehiclesPool[0].transform.position.x);
        Assert.Equal(TrafficGenerator.LANES[0], traffic.vehiclesPool[1].transform.position.x);
    }
}
