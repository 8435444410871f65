// The engine's part of loading the GamePlay scene for mission mode 1, level 1: the objects and inspector
// links that the scene file would hold, built in code, with blank placeholders for art and sound.
using UnityEngine;
using UnityEngine.UI;

public class GamePlayScene
{
    /// <summary>
    /// Set each time the factory stored by Register runs, so it holds the most recently built
    /// scene; Program reads it after LevelSelected.
    /// </summary>
    public static GamePlayScene Current;
    public GameObject canvas, player, ring, greenRing, star, finalDestination, gamePlayCamera;
    public UIManager ui;
    public LevelManager levelManager;
    public Level level;
    public PlayerController playerController;
    public FlyingPlayerController flying;
    public ScreenFaderSB fader;
    public SoundController sound;
    public IntegrationManager integration;

    /// <summary>
    /// The lambda builds the scene and stores it in Current in one step, so Current changes only
    /// when the "GamePlay" entry is called.
    /// </summary>
    public static void Register() { Host.Scenes["GamePlay"] = () => Current = new GamePlayScene(); }

    /// <summary>
    /// The position is set after parenting and is a world position, so an object lands on the given
    /// spot even under a moved parent; an inactive object is turned off only after it is parented.
    /// </summary>
    public static GameObject Go(string name, GameObject parent = null, bool active = true, Vector3 position = default(Vector3))
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform, false);
        go.transform.position = position;
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// With no name, the object takes the component's type name: Add&lt;SoundController&gt;() makes
    /// an object named "SoundController".
    /// </summary>
    public static T Add<T>(string name = null, GameObject parent = null, bool active = true) where T : Component
    {
        return Go(name ?? typeof(T).Name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// The collider becomes a trigger of the given radius; with no tag, the object is "Untagged",
    /// as the yellow ring is.
    /// </summary>
    public static GameObject Trigger(GameObject go, float radius, string tag = "Untagged")
    {
        Collider collider = go.AddComponent<Collider>();
        collider.isTrigger = true;
        collider.radius = radius;
        go.tag = tag;
        return go;
    }

    // The prefab that AllAds and UIManager show their popups from.
    public static GameObject PopUpPrefab()
    {
        // The three labels are shared: GenericPopUp and PopUp point at the same Text objects, so
        // either one writes the same title, message and button text. Each call builds a new
        // object, so the ad service and the crash popup get separate prefabs.
        GameObject prefab = Go("GenericPopUp");
        GenericPopUp generic = prefab.AddComponent<GenericPopUp>();
        PopUp popUp = prefab.AddComponent<PopUp>();
        generic.title = popUp.title_txt = Add<Text>("Title", prefab);
        generic.msg = popUp.msg_txt = Add<Text>("Message", prefab);
        generic.btnText = popUp.btn_txt = Add<Text>("ButtonText", prefab);
        // BackButton starts hidden; UIManager.ShowVideoPopUp turns it on in its own copy.
        generic.backBtn = Go("BackButton", prefab, false);
        return Host.Prefab(prefab);
    }

    GamePlayScene()
    {
        // The name "Canvas" must stay, because UIManager.ShowVideoPopUp finds the canvas by that
        // name.
        canvas = Go("Canvas");
        fader = Add<ScreenFaderSB>("Fader", canvas);
        fader.FaderImage = fader.gameObject.AddComponent<Image>();
        // The fader starts fully transparent, matching Program's starting alpha of 0, so no fade
        // is reported until the alpha first changes.
        fader.FaderImage.color = new Color(0, 0, 0, 0);
        // Named "SoundController" by default; UIManager reaches it with FindObjectOfType, not
        // through this field.
        sound = Add<SoundController>();
        sound.animationSound = Add<AudioSource>("AnimationSound", sound.gameObject);
        sound.buttonSound = Add<AudioSource>("ButtonSound", sound.gameObject);
        sound.greenRingSound = Add<AudioSource>("GreenRingSound", sound.gameObject);
        sound.starsSound = Add<AudioSource>("StarsSound", sound.gameObject);
        sound.carCrashSound = Add<AudioSource>("CarCrashSound", sound.gameObject);
        sound.crashSound = Add<AudioSource>("CrashSound", sound.gameObject);
        integration = Add<IntegrationManager>("Services");
        integration.gameObject.AddComponent<AllAds>();
        integration.status_txt = Add<Text>("AdStatus", canvas);
        integration.GenericPopUp = PopUpPrefab();

        ui = Add<UIManager>("UIManager", canvas);
        ui.crashedImg = Go("CrashedImage", canvas, false);
        ui.vehiclesBtn = Go("VehiclesButton", canvas);
        ui.VehicleControlsPanel = Go("VehicleControls", canvas);
        ui.controlButtons = Go("ControlButtons", canvas);
        ui.jumpBtn = Go("JumpButton", canvas, false);
        ui.firingBtns = Go("FiringButtons", canvas, false);
        ui.miniGamePopUp = Go("MiniGamePopUp", canvas, false);
        ui.miniGameConformationPanel = Go("MiniGameConfirmation", canvas, false);
        ui.mudEffect = Go("MudEffect", canvas, false);
        ui.taskTimer = Go("TaskTimer", canvas, false);
        ui.flyingBtn = Go("FlyingButton", canvas, false);
        // Holds one panel, and TaskDesciptionPanel indexes taskNo - 1, so only task 1 has a panel.
        ui.taskDescriptionPanels = new[] { Go("Task1Description", canvas, false) };
        ui.shootingScore_txt = Add<Text>("ShootingScore", canvas);
        ui.totalTask_txt = Add<Text>("TotalTasks", canvas);
        ui.healthBar = Add<Image>("HealthBar", canvas);
        ui.videoPopUp = PopUpPrefab();
        GameObject levelComplete = Go("LevelComplete", canvas, false);
        LevelCompleteUI levelCompleteUI = levelComplete.AddComponent<LevelCompleteUI>();
        levelCompleteUI.levelBonus_lbl = Add<Text>("LevelBonus", levelComplete);
        levelCompleteUI.starCollectBonus_lbl = Add<Text>("StarBonus", levelComplete);
        levelCompleteUI.ringBonus_lbl = Add<Text>("RingBonus", levelComplete);
        levelCompleteUI.totalBonus_lbl = Add<Text>("TotalBonus", levelComplete);
        // LevelComplete must stay at index 0, because Program reads its bonus labels there. Both
        // names must stay, because ShowPopUp matches popups by name.
        ui.popUps = new[] { levelComplete, Go("GameOver", canvas, false) };

        gamePlayCamera = Go("GamePlayCamera");
        gamePlayCamera.AddComponent<VehicleCamera>();
        levelManager = Add<LevelManager>();
        // All three colour lists share one array of one material.
        levelManager.CarColorList_1 = levelManager.CarColorList_2 = levelManager.CarColorList_3 = new[] { new Material { name = "Red" } };
        levelManager.skyList = new[] { new Material { name = "DaySky" }, new Material { name = "DuskSky" }, new Material { name = "NightSky" } };
        levelManager.lightColorList = new[] { Color.white, new Color(1, 0.6f, 0.4f), new Color(0.3f, 0.3f, 0.6f) };
        levelManager.mainCamSkybox = gamePlayCamera.AddComponent<Skybox>();
        levelManager.directionalLight = Add<Light>("DirectionalLight");

        // The level is built inactive and is the only entry in LevelList.
        GameObject levelObject = Go("Level1", null, false);
        levelManager.LevelList = new[] { levelObject };
        level = levelObject.AddComponent<Level>();
        // One task, matching the single entry in TaskList; UIGameTotalTask shows this number.
        level.TotalNoTask = 1;
        level.ui_manager = ui;
        GameObject task = Go("Task1", levelObject);
        level.TaskList = new[] { task };
        // The points lie in order along the z axis from the origin, where the player starts: green
        // ring at 8, star at 14, yellow ring and firstPoint at 20, so flying along +z meets them
        // in that order.
        ring = Trigger(Go("YellowRing_Paint", task, true, new Vector3(0, 0, 20)), 1.5f);
        greenRing = Trigger(Go("GreenRing", levelObject, true, new Vector3(0, 0, 8)), 1, "GreenPointer");
        GameObject starHolder = Go("StarHolder", levelObject, true, new Vector3(0, 0, 14));
        // Placed at the holder's world position, so the star sits on its holder at (0, 0, 14).
        star = Trigger(Go("Star", starHolder, true, starHolder.transform.position), 1, "Star");
        level.firstPoint = Go("FirstPoint", levelObject, true, new Vector3(0, 0, 20));
        level.lastPoint = Go("LastPoint", levelObject, true, new Vector3(25, 0, 20));
        level.playerStartingPosition = Go("PlayerStart", levelObject);
        level.FinalDestinationPanel = Go("FinalDestinationPanel", levelObject, false);
        // Active itself but under an inactive panel, so it stays hidden until the panel is shown,
        // which is what Program waits for. Its position is 20 along x from firstPoint: at speed 10
        // with Horizontal at 1, the flight takes 2 s, and lastPoint lies 5 further on.
        finalDestination = Trigger(Go("FinalDestination", level.FinalDestinationPanel, true, new Vector3(20, 0, 20)), 1.5f, "FinalDestination");
        level.FinalDestinationLast = Go("FinalDestinationLast", levelObject, false);
        level.Soldier_IN = Go("Soldier_IN", levelObject, false);
        level.Soldier_Out = Go("Soldier_Out", levelObject, false);
        level.Camera_IstPoint = Go("Camera_IstPoint", levelObject, false);
        level.Camera_LastPoint = Go("Camera_LastPoint", levelObject, false);
        // An empty array, not null.
        level.ArmyManAsset = new GameObject[0];
        level.initialCivilian = Go("Civilian", levelObject);
        level.groundedGun = Go("GroundedGun", levelObject);
        level.playerGun = Go("PlayerGun", levelObject, false);
        level.injuredScene = Go("InjuredScene", levelObject);
        level.stretchreObj = Go("Stretcher", levelObject, false);
        level.firstCameraAnim = Add<Animator>("FirstCamera", levelObject);

        // The player sits under a root object named "Vehicle", and both are at the origin.
        player = Go("Player", Go("Vehicle"));
        player.AddComponent<Rigidbody>();
        // This collider is not a trigger, unlike those on the rings, star and destination.
        player.AddComponent<Collider>();
        player.AddComponent<Animator>();
        playerController = player.AddComponent<PlayerController>();
        playerController.ui_manager = ui;
        playerController.starParticlesEffect = Host.Prefab(Go("StarParticles"));
        playerController.progressbarchild = Add<Image>("ProgressBar", canvas);
        // The parent and the child of the progress bar are the same object.
        playerController.progressbarparent = playerController.progressbarchild.gameObject;
        playerController.arrowPointer = Go("Arrow", player);
        playerController.gamePlayCamera = gamePlayCamera;
        flying = player.AddComponent<FlyingPlayerController>();
        flying.joyStick = Go("JoyStick", canvas);
        // Hidden at first; EnableInHandPlayer and StopPlayerGameIsOver(true) switch it.
        flying.inHandPlayer = Go("InHandSoldier", player, false);
    }
}
