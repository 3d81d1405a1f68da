using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The two scenes, built as their scene files would hold them, with the references and button
/// bindings that the inspector sets. Art and sound are blank: empty clips and plain box colliders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The held buttons of the game scene by name: what pointer down and pointer up call.
    /// </summary>
    public static readonly Dictionary<string, UnityAction[]> pointer = new Dictionary<string, UnityAction[]>();

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y, z);
        return o;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }

    static Text Label(string name, Transform parent = null, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Button Btn(string name, UnityAction onClick, Transform parent = null)
    {
        Button button = Add<Button>(name, parent);
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static T Hidden<T>(T component) where T : Component
    {
        component.gameObject.SetActive(false);
        return component;
    }

    /// <summary>
    /// Build index 0.
    /// </summary>
    public static void Menu()
    {
        GameObject menuObject = Obj("menu");
        MainMenu menu = menuObject.AddComponent<MainMenu>();
        MainMenuController controller = menuObject.AddComponent<MainMenuController>();
        LeaderboardController leaderboard = menuObject.AddComponent<LeaderboardController>();
        UnityAdsController ads = menuObject.AddComponent<UnityAdsController>();
        ScorePrinter scores = menuObject.AddComponent<ScorePrinter>();
        menu.musicOn = true;
        scores.highscore = Label("best");
        scores.money = controller.money = Label("money");

        MusicController music = Add<MusicController>("music");
        music.gameObject.AddComponent<AudioSource>();
        music.menuMusic = Clip("menu_music");

        GameObject settings = Obj("settings");
        settings.AddComponent<CanvasGroup>();
        ToggleGroup group = settings.AddComponent<ToggleGroup>();
        menu.settings = settings;
        menu.steeringOptions = settings.AddComponent<UISteeringOption>();
        menu.steeringOptions.toggles = new[] {
            Steering("arrows", UISteeringOption.Option.ARROWS, group),
            Steering("tilting", UISteeringOption.Option.TILTING, group),
            Steering("steering_wheel", UISteeringOption.Option.STEERING_WHEEL, group) };
        menu.musicToggle = Add<Toggle>("music_toggle", settings.transform);
        menu.musicToggle.onValueChanged.AddListener(menu.OnMusicToggleClicked);
        Btn("settings_close", menu.OnSettingsCloseClicked, settings.transform);
        settings.SetActive(false);

        GiftsPanel gifts = Add<GiftsPanel>("gifts");
        menu.giftsPanel = gifts;
        gifts.btnSubscribe = Btn("subscribe", () => gifts.RewardYoutubeSubscription(1000), gifts.transform);
        Btn("youtube", () => gifts.RewardYoutube(300), gifts.transform);
        Btn("gifts_close", gifts.Close, gifts.transform);
        Hidden(gifts);

        menu.exitPanel = Obj("exit_panel");
        Label("exit_question", menu.exitPanel.transform, "Exit the game?");
        Btn("exit", menu.Exit, menu.exitPanel.transform);
        Btn("dont_exit", menu.DontExit, menu.exitPanel.transform);
        Btn("exit_ad", () => menu.OnExitAdClicked("com.studio.example.racer"), menu.exitPanel.transform);

        MessagePanel messages = Add<MessagePanel>("message_panel");
        menu.messagePanel = leaderboard.messagePanel = messages;
        messages.lblMessage = Label("message", messages.transform);
        messages.btnClose = Btn("message_close", messages.OnCloseClicked, messages.transform);
        Hidden(messages);

        UIRatingDialog rating = Add<UIRatingDialog>("rating");
        menu.ratingDialog = rating;
        Label("rating_question", rating.transform, "Enjoying the ride? Rate us for $500!");
        Btn("rate", rating.OnRateClicked, rating.transform);
        Btn("rating_close", rating.OnCloseClicked, rating.transform);
        Hidden(rating);

        menu.moreGamesBubble = Label("more_games_bubble", null, "NEW GAMES!").gameObject;
        Btn("play", menu.OnPlayClicked);
        Btn("settings_button", menu.OnSettingsClicked);
        Btn("gifts_button", menu.OnGiftsClicked);
        leaderboard.leaderbordButton = Btn("leaderboard", null);
        ads.btnRewardAdButton = Btn("reward_ad", null).gameObject;
        Btn("web", menu.OnWebClicked);
        Btn("more_games", menu.OnMoreGamesClicked);

        Messages();
        UILoading loading = Add<UILoading>("loading");
        loading.text = Hidden(Label("loading_text", loading.transform));

        GameObject camera = Obj("camera", null, 0, 2, -8);
        camera.AddComponent<Camera>();
        camera.AddComponent<showcasecam>().rotationPoint = Obj("showcase_point").transform;
        GameObject effects = Obj("sound_effects");
        effects.AddComponent<AudioSource>();
        effects.AddComponent<SoundEffects>().cashIn = Clip("cash_in");
    }

    static UISteeringOption.OptionToggle Steering(string name, UISteeringOption.Option option, ToggleGroup group)
    {
        Toggle toggle = Add<Toggle>(name, group.transform);
        toggle.group = group;
        return new UISteeringOption.OptionToggle { toggle = toggle, option = option };
    }

    static void Messages()
    {
        UIMessage message = Add<UIMessage>("ui_message");
        message.text = Hidden(Label("ui_message_text", message.transform));
    }

    /// <summary>
    /// Build index 1.
    /// </summary>
    public static void Game()
    {
        Obj("game").AddComponent<GameController>();

        GameObject bikeObject = Obj("bike");
        PlayerOnBikeController bike = bikeObject.AddComponent<PlayerOnBikeController>();
        bike.engineSound = Clip("engine");
        bike.steeringSensitivty = 0.5f;
        bike.centerTransform = Obj("center", bikeObject.transform, 0, 0.5f, 0).transform;
        Obj("camera_position", Obj("camera_track", bikeObject.transform).transform, 0, 3, -6);
        bikeObject.AddComponent<Overtaker>().overtakenVehiclesTag = "traffic";
        bikeObject.AddComponent<Collider>().size = new Vector3(0.8f, 1.5f, 2);

        AudioController sounds = Add<AudioController>("audio");
        sounds.engine = Add<AudioSource>("engine", sounds.transform);
        sounds.engine.loop = true;
        sounds.crashEnemy = Add<AudioSource>("effects", sounds.transform);
        sounds.refuelSound = Clip("refuel");
        sounds.coinSound = Clip("coin");

        GameObject camera = Obj("camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();
        SpeedometerController speedometer = Add<SpeedometerController>("speedometer");
        speedometer.label = Label("speed", speedometer.transform);

        TrafficGenerator traffic = Add<TrafficGenerator>("traffic");
        // The vehicle prefabs: kept inactive, out of play; the generator fills its pool with copies.
        traffic.vehicles = new TrafficVehicleController[3];
        for (int i = 0; i < traffic.vehicles.Length; i++)
        {
            GameObject car = Obj("car" + (i + 1));
            car.SetActive(false);
            car.tag = "traffic";
            car.AddComponent<Overtakee>();
            car.AddComponent<Collider>().size = new Vector3(2, 2, 4);
            traffic.vehicles[i] = car.AddComponent<TrafficVehicleController>();
        }

        TerrainController road = Add<TerrainController>("road");
        road.trackerTransform = camera.transform;
        road.terrainParts = new TerrainPart[3];
        for (int i = 0; i < road.terrainParts.Length; i++)
            road.terrainParts[i] = RoadPiece("road" + (i + 1), road.transform);

        UserInputController input = Add<UserInputController>("input");
        Hold("gas", input.GasPressed, input.GasReleased, input.transform);
        Hold("brake", input.BrakePressed, input.BrakeReleased, input.transform);
        Hold("left", input.LeftPressed, input.SteeringReleased, input.transform);
        Hold("right", input.RightPressed, input.SteeringReleased, input.transform);

        Messages();
    }

    static void Hold(string name, UnityAction down, UnityAction up, Transform parent)
    {
        Btn(name, null, parent);
        pointer[name] = new[] { down, up };
    }

    /// <summary>
    /// 100 long: a gas pickup on lane 1, and coin holders in the middle of the road and on lane 3.
    /// </summary>
    static TerrainPart RoadPiece(string name, Transform parent)
    {
        TerrainPart part = Add<TerrainPart>(name, parent);
        part.startPoint = Obj("start", part.transform);
        part.endPoint = Obj("end", part.transform, 0, 0, 100);
        Reseter reseter = part.gameObject.AddComponent<Reseter>();
        reseter.objectsToActivate = new[] { Pickup("gas", part.transform, TrafficGenerator.LANES[1], 60) };
        reseter.coinHolders = new[] { Obj("coins", part.transform, 0, 0, 20), Obj("coins", part.transform, TrafficGenerator.LANES[3], 0, 75) };
        foreach (GameObject holder in reseter.coinHolders)
            for (int i = 0; i < 3; i++)
                Pickup("coin", holder.transform, 0, i * 3);
        return part;
    }

    static GameObject Pickup(string tag, Transform parent, float x, float z)
    {
        GameObject pickup = Obj(tag, parent, x, 0.5f, z);
        pickup.tag = tag;
        pickup.AddComponent<Collider>();
        sPassiveRotation spin = pickup.AddComponent<sPassiveRotation>();
        spin.axis = sPassiveRotation.RotationAxis.yAxis;
        spin.rotationSpeed = 2;
        return pickup;
    }
}
