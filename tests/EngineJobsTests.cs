/*
 * Exercises the intro cutscenes, the screen fader, the menu animation, the taxi and jet scenes,
 * the level tasks and the lucky-level bonus. Each fact builds a scene's objects by hand with Go
 * and Add and wires them into the component's public fields. It then drives time with Host.Frame
 * and Host.Run and asserts which objects are active, which sounds play and what values were
 * stored. Every fact starts from the clean scene, PlayerPrefs and clock that GameTest sets up, so
 * static values such as Missile.made and UIController.SelectedLevel are set inside the fact that
 * needs them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GamePlayScene;

public class EngineJobsTests : GameTest
{
    [Fact]
    public void J01_IntroOnFirstLaunch()
    {
        var fader = Fader();
        var ui = Add<UIManager>();
        ui.controlButtons = Go("Controls");
        var intro = Add<StartingAnimationHandling>();
        // Animation events reach the intro through this relay, so the test calls relay methods and
        // checks their effect on the intro's own fields.
        var relay = intro.gameObject.AddComponent<StartingAnimationUiCOntroller>();
        relay.animationHandling = intro;
        intro.uiManager = ui;
        intro.scenes = new[] { Go("Scene0", null, false), Go("Scene1", null, false) };
        intro.cameraAnimator = Add<Animator>();
        intro.oldScene = Go("OldScene");
        intro.GamePlayCamera = Go("Camera");
        intro.initialInjuredSolider = Add<AudioSource>();
        intro.rocketinScene2 = Go("Rocket");
        intro.explosionBig = Go("Explosion", null, false);
        // The soldier walks toward a waypoint 10 units ahead with hoMove, so a position that stops
        // changing after the blast shows the walker was halted.
        GameObject soldier = Go("Soldier");
        hoMove mover = soldier.AddComponent<hoMove>();
        mover.waypoints = new[] { Go("Waypoint", null, true, new Vector3(0, 0, 10)).transform };
        soldier.AddComponent<Rigidbody>();
        soldier.AddComponent<Animator>();
        GameObject gun = Go("Gun", soldier);
        intro.solidersToDestroy = new[] { soldier };
        intro.solidersGuns = new[] { gun };
        intro.firstSolider = Go("First");
        intro.stretcherSoliders = Go("Stretcher", null, false);
        intro.walkingStaratcherSolider = Go("Walking", null, false);
        intro.outerSolider = Go("Outer");
        intro.insideTantSolider = Go("Inside", null, false);
        // After the first frame the intro has hidden the old scene, the control buttons and the
        // gameplay camera and disabled the injured soldier's audio, so only the cutscene shows.
        Host.Frame();
        Assert.False(intro.oldScene.activeSelf || ui.controlButtons.activeSelf || intro.GamePlayCamera.activeSelf || intro.initialInjuredSolider.enabled);

        // Opening scene 1 after scene 0 must leave only scene 1 active and raise the camera
        // animator's scene1 flag.
        relay.EnableNextScene(0);
        relay.EnableNextScene(1);
        Assert.False(intro.scenes[0].activeSelf);
        Assert.True(intro.scenes[1].activeSelf && intro.cameraAnimator.GetBool("scene1"));
        // One frame lets the soldier start walking before the blast.
        Host.Frame();
        // BlastPlayers halts the walker, shows the big explosion and hands the soldier to physics
        // with gravity and the die flag. It throws the soldier at (0.5, 5, 0.5) and the gun at
        // (2.5, 5.5, 2.5), and the gun also leaves its parent and gains its own Rigidbody.
        relay.BlastPlayers();
        Vector3 stoppedAt = soldier.transform.position;
        Host.Run(1);
        Assert.Equal(stoppedAt, soldier.transform.position);
        Assert.True(intro.explosionBig.activeSelf && soldier.GetComponent<Rigidbody>().useGravity && soldier.GetComponent<Animator>().GetBool("die"));
        Assert.Equal(new Vector3(0.5f, 5, 0.5f), soldier.GetComponent<Rigidbody>().velocity);
        Assert.Null(gun.transform.parent);
        Assert.Equal(new Vector3(2.5f, 5.5f, 2.5f), gun.GetComponent<Rigidbody>().velocity);

        // An index of 7 changes nothing here. Index 0 then swaps the first soldier for the
        // stretcher group, and index 1 swaps that group for the walking stretcher soldier.
        relay.Scene4Events(7);
        Assert.True(intro.firstSolider.activeSelf && !intro.stretcherSoliders.activeSelf && !intro.walkingStaratcherSolider.activeSelf);
        relay.Scene4Events(0);
        Assert.True(!intro.firstSolider.activeSelf && intro.stretcherSoliders.activeSelf);
        relay.Scene4Events(1);
        Assert.True(!intro.stretcherSoliders.activeSelf && intro.walkingStaratcherSolider.activeSelf);
        // Scene5Event moves the soldier from outside the tent to inside it.
        relay.Scene5Event();
        Assert.True(!intro.outerSolider.activeSelf && intro.insideTantSolider.activeSelf);

        // An opaque fader lets the test see EndAnim begin a fade back in: the alpha must have
        // dropped below 1 once time has run.
        fader.FaderImage.color = new Color(0, 0, 0, 1);
        // EndAnim restores everything the first frame hid and switches the intro object off.
        relay.EndAnim();
        Assert.True(ui.controlButtons.activeSelf && intro.oldScene.activeSelf && intro.GamePlayCamera.activeSelf && intro.initialInjuredSolider.enabled);
        Assert.False(intro.gameObject.activeSelf);
        // The thrown gun still exists 1.4 seconds of play after the blast and is gone by 1.6
        // seconds. Unity's overloaded equality reports a destroyed object as null.
        Host.Run(0.4f);
        Assert.True(gun != null);
        Host.Run(0.2f);
        Assert.True(gun == null);
        Assert.True(fader.FaderImage.color.a < 1);

        // Reactivating the intro after it has ended switches it straight off again and brings the
        // old scene back, so the cutscene does not replay.
        intro.oldScene.SetActive(false);
        intro.gameObject.SetActive(true);
        Assert.False(intro.gameObject.activeSelf);
        Assert.True(intro.oldScene.activeSelf);
    }

    [Fact]
    public void J02_ScreenFadesAndSceneHandOver()
    {
        // The fader starts fully clear so FadeIn can be seen ramping up from 0.
        var fader = Fader();
        fader.FaderImage.color = new Color(0, 0, 0, 0);
        fader.animationHandler = Add<AnimationHandler>();
        fader.animationHandler.totalScenes = new[] { Go("Scene0"), Go("Scene1", null, false) };
        fader.loadingObj = Go("Loading", null, false);
        fader.zoonObject = Add<AudioSource>();
        fader.walkingPlayerAs = Add<AudioSource>();
        fader.carryingSolider = Add<AudioSource>();
        Host.Frame();
        // One frame into FadeIn the alpha is partway, between 0.01 and 0.9. By two seconds it has
        // reached at least 1, and a further second leaves it unchanged, so the fade holds its end
        // value.
        fader.FadeIn();
        Host.Frame();
        Assert.InRange(fader.FaderImage.color.a, 0.01f, 0.9f);
        Host.Run(2);
        float full = fader.FaderImage.color.a;
        Assert.True(full >= 1);
        Host.Run(1);
        Assert.Equal(full, fader.FaderImage.color.a);
        // FadeOut takes the alpha back to 0 or below within two seconds.
        fader.FadeOut();
        Host.Run(2);
        Assert.True(fader.FaderImage.color.a <= 0);

        // Opening scene 1 through the fader changes the AnimationHandler's scenes: scene 0 is
        // hidden and scene 1 shown.
        fader.OpenNextScene(1);
        Assert.True(!fader.animationHandler.totalScenes[0].activeSelf && fader.animationHandler.totalScenes[1].activeSelf);
        // After both sound calls all three sources are playing, including the carrying source.
        fader.PlayZoonSound();
        fader.PlayPlayerWalkSound();
        Assert.True(fader.zoonObject.isPlaying && fader.walkingPlayerAs.isPlaying && fader.carryingSolider.isPlaying);
        bool loadingShown = false;
        // The GamePlay load callback records whether the loading object was visible at the moment
        // the scene loaded, which shows OpenGamePlay displays it before loading.
        Host.Scenes["GamePlay"] = () => loadingShown = fader.loadingObj.activeSelf;
        fader.OpenGamePlay();
        Assert.True(loadingShown);
        Assert.Equal("GamePlay", Application.loadedLevelName);
    }

    [Fact]
    public void J03_MenuAnimationScenes()
    {
        // SoundController starts its animation sound on the first frame.
        var sound = Add<SoundController>();
        sound.animationSound = Add<AudioSource>();
        var handler = Add<AnimationHandler>();
        handler.totalScenes = new[] { Go("Scene0"), Go("Scene1", null, false), Go("Scene2", null, false) };
        Host.Frame();
        Assert.True(sound.animationSound.isPlaying);
        // Opening scene 2 hides scene 1 and leaves scene 0 active.
        handler.OpenNextScene(2);
        Assert.True(handler.totalScenes[0].activeSelf && !handler.totalScenes[1].activeSelf && handler.totalScenes[2].activeSelf);

        // Disabling and re-enabling the components has no assertion; the fact only requires that
        // these state changes raise no exception.
        sound.gameObject.SetActive(false);
        handler.gameObject.SetActive(false);
        handler.gameObject.SetActive(true);
    }

    /// <summary>
    /// Builds a Task_1 with its cameras, taxis, panels and a customer carrying an Animator and
    /// CharacterBehaviour; only the start camera, the customer and the first taxi start active.
    /// Each call adds a fresh set, so J04 can build a second and third sequence in the same scene.
    /// </summary>
    static Task_1 Taxi()
    {
        var task = Add<Task_1>();
        task.Camera_Start = Go("CameraStart");
        task.Camera2 = Go("Camera2", null, false);
        task.Camera3 = Go("Camera3", null, false);
        task.cameralast = Go("CameraLast", null, false);
        task.customer = Go("Customer").transform;
        task.customer.gameObject.AddComponent<Animator>();
        task.customer.gameObject.AddComponent<CharacterBehaviour>();
        task.Taxi1 = Go("Taxi1");
        task.Taxi2 = Go("Taxi2", null, false);
        task.Femeale_EndPoint = Go("EndPoint", null, false);
        task.Animation_Panel = Go("AnimationPanel", null, false);
        task.SkipBtn = Go("Skip", null, false);
        task.GamePlay_Panel = Go("GamePlayPanel", null, false);
        return task;
    }

    [Fact]
    public void J04_TaxiIntroCameraSequence()
    {
        Fader();
        // A disabled AudioSource on an object named Camera lets the test see the sequence turn
        // that audio on at the end.
        AudioSource cameraAudio = Add<AudioSource>("Camera");
        cameraAudio.enabled = false;
        Task_1 task = Taxi();
        // On a first play the animation panel and skip button show and the gameplay panel stays
        // hidden.
        Host.Frame();
        Assert.True(task.Animation_Panel.activeSelf && task.SkipBtn.activeSelf && !task.GamePlay_Panel.activeSelf);
        // The view switches to Camera2 by 5.1 seconds, and to Camera3 with the customer walking by
        // 17.1 seconds. By 32.1 seconds the gameplay panel, the second taxi and the female end
        // point are shown and the customer object is inactive.
        Host.Run(5.1f);
        Assert.True(task.Camera2.activeSelf);
        Host.Run(12);
        Assert.True(task.Camera3.activeSelf && task.customer.GetComponent<Animator>().GetBool("Walking"));
        Host.Run(15);
        Assert.True(task.GamePlay_Panel.activeSelf && !task.Animation_Panel.activeSelf && task.Taxi2.activeSelf);
        Assert.True(task.Femeale_EndPoint.activeSelf && cameraAudio.enabled && !task.customer.gameObject.activeSelf);

        // A second Task_1 built after the first run goes straight to the gameplay panel, so the
        // intro plays once.
        Task_1 later = Taxi();
        Host.Frame();
        Assert.True(later.GamePlay_Panel.activeSelf && !later.Animation_Panel.activeSelf);

        // Resetting VideoPlayCounter to 0 makes the next sequence play again, which lets the skip
        // path be tested.
        PlayerPrefs.SetInt("VideoPlayCounter", 0);
        Task_1 skipped = Taxi();
        Host.Run(3);
        // Skipping after 3 seconds still ends, within 30 more seconds, with the gameplay panel up,
        // the skip button hidden and the start camera active.
        skipped.Skip_Button();
        Host.Run(30);
        Assert.True(skipped.GamePlay_Panel.activeSelf && !skipped.SkipBtn.activeSelf && skipped.Camera_Start.activeSelf);
    }

    /// <summary>
    /// Counts every Awake of a Missile component. J05 resets made before the jet fires and expects
    /// nothing from the prefab, so the count equals the number of clones spawned.
    /// </summary>
    class Missile : MonoBehaviour
    {
        public static int made;
        void Awake() { made++; }
    }

    [Fact]
    public void J05_JetMissileStrike()
    {
        var jet = Add<Cam1_Controller>();
        jet.Bullet = Host.Prefab(Go("Missile"));
        jet.Bullet.AddComponent<Missile>();
        jet.Jet_Pos = Go("JetPos", null, true, new Vector3(1, 2, 3));
        jet.nextScene = Go("Next", null, false);
        jet.jetSound = Add<AudioSource>();
        jet.solidersTalking = Add<AudioSource>();
        Missile.made = 0;
        Host.Frame();
        // The first missile appears after one second, none at 0.9 seconds and one at 1.1. It is
        // placed at the JetPos position, and more follow so three exist by 4.1 seconds.
        jet.Call_MissileFunc();
        Host.Run(0.9f);
        Assert.Equal(0, Missile.made);
        Host.Run(0.2f);
        Assert.Equal(1, Missile.made);
        // Unity names an instantiated copy after its source with (Clone) appended, which is how
        // the spawned missile is found.
        Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("Missile(Clone)").transform.position);
        Host.Run(3);
        Assert.Equal(3, Missile.made);

        jet.PlayJetSound();
        jet.PlaySolidersTalkingSound();
        Assert.True(jet.jetSound.isPlaying && jet.solidersTalking.isPlaying);
        // OpenNext shows the next scene and deactivates the jet object itself.
        jet.OpenNext();
        Assert.True(jet.nextScene.activeSelf && !jet.gameObject.activeSelf);
    }

    [Fact]
    public void J06_RescueCarryCutscene()
    {
        // Cam_4 runs a rescue in stages chosen by Change_Movement. The player starts at height 5,
        // and the soldier lies at height 4, 10 units ahead.
        var cam = Add<Cam_4>();
        cam.gameObject.AddComponent<AudioSource>();
        cam.Player = Go("Player", null, true, new Vector3(0, 5, 0));
        cam.Player.AddComponent<Animator>();
        cam.Player_BodyPart = Go("Hands", cam.Player);
        cam.Target = Go("Soldier", null, true, new Vector3(0, 4, 10));
        cam.Body = Go("Body", cam.Player_BodyPart, true, new Vector3(0, 6, 0.5f));
        cam.soliderPain = Add<AudioSource>();
        cam.playerAudioSource = Add<AudioSource>();
        cam.nextScene = Go("Next", null, false);
        Host.Frame();
        cam.FlyUpSound();
        Assert.True(cam.playerAudioSource.isPlaying);
        // Stage 0 lowers the player from y 5 to y 4 within a second.
        cam.Change_Movement(0);
        Host.Run(1);
        Assert.Equal(new Vector3(0, 4, 0), cam.Player.transform.position);
        // Stage 1 walks the player forward to z 1 in two seconds with the Walk flag set and with
        // the soldier's pain sound and the camera's own audio playing.
        cam.Change_Movement(1);
        Host.Run(2);
        Assert.Equal(new Vector3(0, 4, 1), cam.Player.transform.position);
        Assert.True(cam.Player.GetComponent<Animator>().GetBool("Walk") && cam.soliderPain.isPlaying && cam.GetComponent<AudioSource>().isPlaying);
        // Stage 2 keeps the player at z 1 and raises Pick.
        cam.Change_Movement(2);
        Host.Run(1);
        Assert.Equal(new Vector3(0, 4, 1), cam.Player.transform.position);
        Assert.True(cam.Player.GetComponent<Animator>().GetBool("Pick"));
        // Stage 3 parents the soldier to the player's hands, and stage 4 snaps him to the Body
        // point.
        cam.Change_Movement(3);
        Assert.Same(cam.Player_BodyPart.transform, cam.Target.transform.parent);
        cam.Change_Movement(4);
        Assert.Equal(cam.Body.transform.position, cam.Target.transform.position);
        // Stage 5 lifts the player to y 6 while the soldier keeps matching Body, so he is carried
        // up with the player.
        cam.Change_Movement(5);
        Host.Run(1);
        Assert.Equal(new Vector3(0, 6, 1), cam.Player.transform.position);
        Assert.Equal(cam.Body.transform.position, cam.Target.transform.position);
        cam.OpenNext();
        Assert.True(cam.nextScene.activeSelf && !cam.gameObject.activeSelf);
    }

    [Fact]
    public void J07_OrbitCamera()
    {
        // After one second the test expects the camera at the centre plus (2, 0, 0) turned 80
        // degrees about the up axis.
        var orbit = Add<CamRotation>();
        orbit.transform.position = new Vector3(5, 0, 1);
        orbit.center = Go("Centre", null, true, new Vector3(1, 0, 1)).transform;
        Host.Run(1);
        Vector3 expected = new Vector3(1, 0, 1) + Quaternion.AngleAxis(80, Vector3.up) * new Vector3(2, 0, 0);
        Assert.Equal(expected, orbit.transform.position);
    }

    [Fact]
    public void J08_ForwardMover()
    {
        // Rotating 90 degrees about up turns the forward axis to +x, so speed 3 for one second
        // moves the object from the origin to (3, 0, 0).
        var mover = Add<Move>();
        mover.Speed = 3;
        mover.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
        Host.Run(1);
        Assert.Equal(new Vector3(3, 0, 0), mover.transform.position);
    }

    [Fact]
    public void J09_WeaponAttach()
    {
        // After one frame the weapon is a child of the attach point with matching position and
        // rotation, and it follows when the attach point moves to the origin.
        var attach = Add<AttachWeapon>();
        attach.attachPoint = Go("Hand", null, true, new Vector3(1, 2, 3)).transform;
        attach.attachPoint.rotation = Quaternion.AngleAxis(45, Vector3.up);
        attach.Weapon = Go("Weapon", null, true, new Vector3(9, 9, 9)).transform;
        Host.Frame();
        Assert.Same(attach.attachPoint, attach.Weapon.parent);
        Assert.Equal(attach.attachPoint.position, attach.Weapon.position);
        Assert.Equal(attach.attachPoint.rotation, attach.Weapon.rotation);
        attach.attachPoint.position = new Vector3(0, 0, 0);
        Assert.Equal(Vector3.zero, attach.Weapon.position);
    }

    [Fact]
    public void J11_LevelTasks()
    {
        // With TotalNoTask 2 the first call shows task 0 and the second moves to task 1. A third
        // call leaves task 1 active, so task 2 never appears.
        var level = Add<Level>();
        level.TotalNoTask = 2;
        level.TaskList = new[] { Go("Task0"), Go("Task1"), Go("Task2") };
        level.AssignNextTask();
        Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(level.TaskList, t => t.activeSelf));
        level.AssignNextTask();
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(level.TaskList, t => t.activeSelf));
        level.AssignNextTask();
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(level.TaskList, t => t.activeSelf));

        level.groundedGun = Go("GroundedGun");
        level.playerGun = Go("PlayerGun", null, false);
        level.initialCivilian = Go("Civilian");
        level.TaskList[0].SetActive(true);
        // AttachGun hides the grounded gun, shows the player's gun and hides task 0 and the first
        // civilian.
        level.AttachGun();
        Assert.True(!level.groundedGun.activeSelf && level.playerGun.activeSelf && !level.TaskList[0].activeSelf && !level.initialCivilian.activeSelf);
        level.stretchreObj = Go("Stretcher", null, false);
        level.injuredScene = Go("Injured");
        // The walking stretcher replaces the injured scene, and the first camera animation is told
        // to start its second part.
        level.EnableWalkingStretchre();
        Assert.True(level.stretchreObj.activeSelf && !level.injuredScene.activeSelf);
        level.firstCameraAnim = Add<Animator>();
        level.EnableSecondOfFirstAnim();
        Assert.True(level.firstCameraAnim.GetBool("startSecond"));
    }

    [Fact]
    public void J17_LuckyLevelBonus()
    {
        // SelectedLevel 2 is the first entry of luckyLevels, so the bonus is offered and its
        // status key uses index 0.
        UIController.SelectedLevel = 2;
        var panel = Add<GameStatePanel>();
        panel.luckyLevels = new[] { 2, 5 };
        panel.isLevelClearState = true;
        panel.ref_BonusText = Add<Text>();
        panel.ref_bonusMsg = Add<Text>();
        panel.ref_Bonus_btn = Add<Button>();
        panel.ref_Bonus_btn.interactable = false;
        panel.ref_congratsPanel = Go("Congrats", null, false);
        panel.ref_HandPointing = Go("Hand", null, false);
        panel.ref_Locker = Add<Image>();
        panel.ref_inventory = Add<Image>();
        panel.ref_inventorySprites = new[] { new Sprite(), new Sprite(), new Sprite() };
        Host.Frame();
        Assert.Equal("on Level: 2", panel.ref_BonusText.text);
        Assert.True(panel.ref_Bonus_btn.interactable && panel.ref_HandPointing.activeSelf && !panel.ref_Locker.enabled);

        // showRewardPOP grants 100, 150 or 200 gold and shows the sprite at gold / 50 - 2, so 100
        // gives index 0, 150 index 1 and 200 index 2.
        panel.showRewardPOP();
        int gold = Constants.GetTotalCash();
        Assert.Contains(gold, new[] { 100, 150, 200 });
        Assert.Equal("You have been awarded with " + gold + " Gold", panel.ref_bonusMsg.text);
        Assert.Same(panel.ref_inventorySprites[gold / 50 - 2], panel.ref_inventory.sprite);
        Assert.True(panel.ref_congratsPanel.activeSelf);

        // Closing the congrats panel marks lucky level 0 as claimed in luckyLevelStatus0, moves
        // the text on to the next lucky level, 5, and locks the button again.
        panel.disableCongratsPanel();
        Assert.Equal(1, PlayerPrefs.GetInt("luckyLevelStatus0"));
        Assert.Equal("On Level: 5", panel.ref_BonusText.text);
        Assert.True(!panel.ref_Bonus_btn.interactable && !panel.ref_congratsPanel.activeSelf && panel.ref_Locker.enabled);
    }
}
