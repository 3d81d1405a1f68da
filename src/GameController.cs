using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The run: joins the scene's parts, counts the close calls and ends the run.
/// </summary>
public class GameController : MonoBehaviour, OvertakeListener
{
    public static bool TILT_STEERING_ENABLED;
    public const string PREFS_HIGHSCORE_LEVELS = "prefs_highscore_levels";

    [HideInInspector]
    public int closeCalls;
    private PlayerOnBikeController player;

    /// <summary>
    /// Sets what the inspector cannot before the other scripts start: the bike's gear bands,
    /// speedometer and camera, this controller as the Overtaker's listener, and the traffic's player.
    /// </summary>
    void Awake()
    {
        TILT_STEERING_ENABLED = UISteeringOption.Load() == UISteeringOption.Option.TILTING;

        player = FindObjectOfType<PlayerOnBikeController>();
        player.ReloadVehicleParams();
        player.speedometer = FindObjectOfType<SpeedometerController>();
        player.SetupCamera(FindObjectOfType<CameraController>());
        player.isTest = Application.isEditor;
        player.GetComponent<Overtaker>().overtakeListener = this;

        FindObjectOfType<TrafficGenerator>().playerTransform = player.transform;
    }

    void Start()
    {
        FindObjectOfType<TerrainController>().state = TerrainController.State.RESUMED;
        FindObjectOfType<TrafficGenerator>().state = TrafficGenerator.State.RESUMED;
        player.audioController.engine.Play();
    }

    public void OnOvertakeDone(float speed)
    {
        closeCalls++;
        player.OnOvertakeDone();
    }

    /// <summary>
    /// Keeps the best close calls and adds the collected coins to the money, then goes back to the
    /// menu.
    /// </summary>
    public void OnFuelEmptyGameOver()
    {
        if (closeCalls > PrefsHelper.GetInt(PREFS_HIGHSCORE_LEVELS, 0))
            PrefsHelper.SetInt(PREFS_HIGHSCORE_LEVELS, closeCalls);

        PrefsHelper.AddMoney(player.coinsCollected);
        StartCoroutine(LoadMenuDelayed());
    }

    IEnumerator LoadMenuDelayed()
    {
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene(0);
    }
}
