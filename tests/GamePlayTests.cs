/*
 * Plays the GamePlay scene, reached through the menu, and checks level loading, the rescue mission
 * flow, damage and crashes, hurdle detection, the shooting mini-game and the level-complete
 * rewards. Input comes from CrossPlatformInputManager axes and from trigger objects made with
 * Trigger, and time comes from Host.Run, so every timing asserted here is seconds of simulated
 * play. Static fields on UIManager and UIController carry results between components, which is why
 * J16 sets them by hand before opening the level-complete popup.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using static GamePlayScene;

public class GamePlayTests : GameTest
{
    [Fact]
    public void J10_LevelLoading()
    {
        LevelManager manager = null;
        // The GamePlay scene is built only when a level load asks for it, so manager stays null
        // until a level is actually loaded.
        Host.Scenes["GamePlay"] = () =>
        {
            manager = Add<LevelManager>();
            // Thirty hidden levels, each with a Level component, let the test see which single
            // level the manager activates.
            manager.LevelList = Enumerable.Range(0, 30).Select(i => Go("Level" + i, null, false)).ToArray();
            foreach (GameObject level in manager.LevelList) level.AddComponent<Level>();
            manager.CarColorList_1 = manager.CarColorList_3 = new Material[0];
            manager.CarColorList_2 = new[] { new Material(), new Material(), new Material() };
            manager.skyList = new[] { new Material(), new Material(), new Material() };
            manager.lightColorList = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) };
            manager.mainCamSkybox = Add<Skybox>();
            manager.directionalLight = Add<Light>();
        };
        PlayerPrefs.SetInt("SelectedVehicle", 1);
        PlayerPrefs.SetInt("SelectedVehicleColor", 2);
        var menu = Add<UIController>();
        // Level 3 of mission mode 2 is locked at first, so this selection loads nothing. Once
        // UnlockedLevels_Mode2 is 3, the same selection loads GamePlay.
        menu.MissionModeSelected(2);
        menu.LevelSelected(3);
        Assert.Null(manager);
        PlayerPrefs.SetInt("UnlockedLevels_Mode2", 3);
        menu.LevelSelected(3);
        Host.Frame();
        // Mode 2, level 3 maps to list index 12, which becomes both the only active level and
        // currlevel.
        Assert.Equal(new[] { 12 }, Enumerable.Range(0, 30).Where(i => manager.LevelList[i].activeSelf));
        Assert.Same(manager.LevelList[12].GetComponent<Level>(), manager.currlevel);
        // SelectedVehicle 1 and SelectedVehicleColor 2 give material 2 of CarColorList_2. The
        // skybox is entry 1 of skyList, and the light is not the red entry.
        Assert.Same(manager.CarColorList_2[2], manager.carColorGen);
        Assert.Same(manager.skyList[1], manager.mainCamSkybox.material);
        Assert.Equal(0, manager.directionalLight.color.r);
    }

    [Fact]
    public void J12_RescueMissionPlay()
    {
        GamePlayScene s = PlayLevelOne();
        // The ring and the first point sit 20 units ahead, and driving forward for 1.3 seconds
        // collects the green ring and the star with their sounds and particles.
        s.ring.transform.position = new Vector3(1, 0, 20);
        s.level.firstPoint.transform.position = new Vector3(4, 0, 20);
        CrossPlatformInputManager.SetAxis("Vertical", 1);
        Host.Run(1.3f);
        Assert.True(s.greenRing == null && UIManager.RingCrossingCounter == 1 && s.sound.greenRingSound.isPlaying);
        Assert.True(s.star == null && UIController.LevelStar == 1 && UIManager.isStarCollect && s.sound.starsSound.isPlaying);
        Assert.NotNull(GameObject.Find("StarParticles(Clone)"));
        // The arrow pointer aims from the player toward the ring.
        Assert.Equal(Quaternion.LookRotation(s.ring.transform.position - s.player.transform.position), s.playerController.arrowPointer.transform.rotation);
        // Waits at most 30 frames for the task timer to appear.
        for (int i = 0; i < 30 && !s.ui.taskTimer.activeSelf; i++) Host.Frame();
        Assert.True(s.ui.taskTimer.activeSelf);
        Host.Run(1.1f);
        Assert.Equal(s.level.firstPoint.transform.position, s.player.transform.position);
        CrossPlatformInputManager.SetAxis("Vertical", 0);
        // Reaching the first point starts its cutscene: that point's camera and soldier appear,
        // the gameplay camera is off and a fade has begun.
        Assert.True(s.level.Camera_IstPoint.activeSelf && s.level.Soldier_IN.activeSelf && !s.gamePlayCamera.activeSelf);
        Assert.True(s.fader.FaderImage.color.a > 0);
        Host.Run(0.5f);
        Assert.False(s.flying.joyStick.activeSelf);
        // After the cutscene the stretcher shows and the first camera animation reaches its second
        // part. The player comes back with the joystick, the soldier in hand, Carrying set and the
        // final destination panel shown.
        Host.Run(10.3f);
        Assert.True(s.level.stretchreObj.activeSelf && s.level.firstCameraAnim.GetBool("startSecond") && !s.level.Camera_IstPoint.activeSelf);
        Assert.True(s.flying.joyStick.activeSelf && s.flying.inHandPlayer.activeSelf && s.player.GetComponent<Animator>().GetBool("Carrying"));
        Assert.True(s.level.FinalDestinationPanel.activeSelf && s.ui.flyingBtn.activeSelf && s.gamePlayCamera.activeSelf);

        // Steering right for two seconds reaches the final destination, which hides the arrow and
        // the destination and makes the player's Rigidbody kinematic. Two more seconds bring the
        // player to the last point, where the soldier is set down.
        CrossPlatformInputManager.SetAxis("Horizontal", 1);
        Host.Run(2);
        CrossPlatformInputManager.SetAxis("Horizontal", 0);
        Assert.True(!s.playerController.arrowPointer.activeSelf && !s.finalDestination.activeSelf && s.player.GetComponent<Rigidbody>().isKinematic);
        Host.Run(2);
        Assert.Equal(s.level.lastPoint.transform.position, s.player.transform.position);
        Assert.True(s.level.Soldier_Out.activeSelf && s.level.Camera_LastPoint.activeSelf && !s.flying.inHandPlayer.activeSelf);
        // popUps[0] appears only after five more seconds, and one second after that the audio
        // listener is paused and muted.
        Assert.False(s.ui.popUps[0].activeSelf);
        Host.Run(5);
        Assert.True(s.ui.popUps[0].activeSelf && !AudioListener.pause);
        Host.Run(1);
        Assert.True(AudioListener.pause && AudioListener.volume == 0);
    }

    [Fact]
    public void J13_DamageAndCrash()
    {
        GamePlayScene s = PlayLevelOne();
        // One contact with a Rocks trigger costs 0.05 health and plays the crash sound.
        GameObject rock = Trigger(Go("Rock"), 1, "Rocks");
        Host.Frame();
        Assert.Equal(0.95f, s.ui.healthBar.fillAmount, 3);
        Assert.True(s.sound.crashSound.isPlaying);
        rock.SetActive(false);
        // Staying in Mud shows the mud effect. The test expects 30 drains of 0.0005 in one second,
        // taking health from 0.95 to 0.935, and moving the mud away clears the effect.
        GameObject mud = Trigger(Go("Mud"), 1, "Mud");
        Host.Run(1);
        Assert.True(s.ui.mudEffect.activeSelf);
        Assert.Equal(0.95f - 30 * 0.0005f, s.ui.healthBar.fillAmount, 3);
        mud.transform.position = new Vector3(0, 10, 0);
        Host.Frame();
        Assert.False(s.ui.mudEffect.activeSelf);

        // Losing all health the first time marks the player as dead once, shows the crashed image,
        // hides the vehicles button and plays the car crash sound.
        s.ui.Decreasehealth(100, false);
        Assert.True(UIManager.isPlayerDieOnce && s.ui.crashedImg.activeSelf && !s.ui.vehiclesBtn.activeSelf);
        Assert.True(s.sound.carCrashSound.isPlaying);
        // Further damage leads, 1.1 seconds later, to a GenericPopUp on the canvas with time
        // paused.
        s.ui.Decreasehealth(5, false);
        Host.Run(1.1f);
        var popUp = Object.FindObjectOfType<GenericPopUp>();
        Assert.Same(s.canvas.transform, popUp.transform.parent);
        Assert.True(popUp.backBtn.activeSelf && Time.timeScale == 0);
        // Without a Heyzap ID the button does nothing and the game stays paused. With an ID set
        // and Heyzap started, the same button plays a video ad, removes the popup, resumes time
        // and clears the crashed image.
        popUp.ButtonCLicked();
        Host.Frame();
        Assert.True(popUp != null && Time.timeScale == 0);
        PlayerPrefs.SetString("Heyzap", "id");
        AllAds.instance.StartHeyzApp();
        popUp.ButtonCLicked();
        Host.Frame();
        Assert.True(popUp == null && Time.timeScale == 1 && !s.ui.crashedImg.activeSelf && Heyzap.HZVideoAd.shown == 1);

        // HurdlesDelay opens another popup whose back button leads to popUps[1] with time running.
        s.playerController.HurdlesDelay();
        Host.Run(1.1f);
        Object.FindObjectOfType<GenericPopUp>().BackButtonCLicked();
        Host.Run(0.1f);
        Assert.True(s.ui.popUps[1].activeSelf && Time.timeScale == 1);
    }

    [Fact]
    public void J14_JumpButtonNearHurdles()
    {
        // The jump button shows only while a HurdlesCustom collider of radius 1 is near the
        // detector: hidden at 5 units, shown at 1 unit and hidden again back at 5.
        var ui = Add<UIManager>();
        ui.jumpBtn = Go("Jump", null, false);
        var detector = Add<HurdleCollisionDetection>();
        detector.ui_manager = ui;
        Trigger(detector.gameObject, 1);
        GameObject hurdle = Go("Hurdle", null, true, new Vector3(0, 0, 5));
        hurdle.AddComponent<Collider>().radius = 1;
        hurdle.tag = "HurdlesCustom";
        Host.Frame();
        Assert.False(ui.jumpBtn.activeSelf);
        hurdle.transform.position = new Vector3(0, 0, 1);
        Host.Frame();
        Assert.True(ui.jumpBtn.activeSelf);
        hurdle.transform.position = new Vector3(0, 0, 5);
        Host.Frame();
        Assert.False(ui.jumpBtn.activeSelf);
    }

    [Fact]
    public void J15_ShootingMiniGame()
    {
        GamePlayScene s = PlayLevelOne();
        // Touching the MiniGameIndicator opens the confirmation panel.
        GameObject indicator = Trigger(Go("Indicator"), 1, "MiniGameIndicator");
        Host.Frame();
        Assert.True(s.ui.miniGameConformationPanel.activeSelf);
        indicator.SetActive(false);

        var handler = Add<MiniGameHadler>();
        handler.uiManager = s.ui;
        handler.miniGameShooting = Go("MiniGame", null, false);
        var waves = handler.miniGameShooting.AddComponent<WaveHandling>();
        waves.uiManager = s.ui;
        waves.spawningPositions = new[] { Go("Slot0", null, true, new Vector3(50, 0, 0)), Go("Slot1", null, true, new Vector3(60, 0, 0)) };
        GameObject target = Trigger(Go("Target", handler.miniGameShooting, false), 1);
        target.AddComponent<TargetHandling>();
        waves.targetsObj = new[] { target };
        // Enabling the mini-game shows the firing buttons and the popup and spawns the target into
        // one of the two slots. freeSlots then sums to 1, and the target stands at the slot whose
        // entry is 1.
        handler.EnableMiniGame();
        Host.Frame();
        Assert.True(s.ui.firingBtns.activeSelf && s.ui.miniGamePopUp.activeSelf && target.activeSelf);
        Assert.Equal(1, waves.freeSlots.Sum());
        Assert.Equal(waves.spawningPositions[waves.freeSlots[0] == 1 ? 0 : 1].transform.position, target.transform.position);

        // A Bullet-tagged collider placed on the target scores 10. The target stays active,
        // freeSlots still sums to 1 and freeObjects[0] is 1.
        GameObject bullet = Go("Bullet", null, true, target.transform.position);
        bullet.AddComponent<Collider>();
        bullet.tag = "Bullet";
        Host.Frame();
        Assert.Equal("10", s.ui.shootingScore_txt.text);
        Assert.True(target.activeSelf && waves.freeSlots.Sum() == 1 && waves.freeObjects[0] == 1);
        handler.DisableMiniGame();
        Assert.False(handler.miniGameShooting.activeSelf);
    }

    /// <summary>
    /// Adds LevelCompleteUI to an inactive object and wires its four labels before activating it
    /// and running a frame, so the awards are computed with labels already set, once per call.
    /// </summary>
    static LevelCompleteUI LevelComplete()
    {
        GameObject popUp = Go("LevelComplete", null, false);
        var complete = popUp.AddComponent<LevelCompleteUI>();
        complete.levelBonus_lbl = Add<Text>();
        complete.starCollectBonus_lbl = Add<Text>();
        complete.ringBonus_lbl = Add<Text>();
        complete.totalBonus_lbl = Add<Text>();
        popUp.SetActive(true);
        Host.Frame();
        return complete;
    }

    [Fact]
    public void J16_LevelCompleteScreen()
    {
        // Mode 1, level 2, with one star, no death, the star collected and three rings crossed.
        UIController.SelectedMissionMode = 1;
        UIController.SelectedLevel = 2;
        UIController.LevelStar = 1;
        UIManager.isPlayerDieOnce = false;
        UIManager.isStarCollect = true;
        UIManager.RingCrossingCounter = 3;
        PlayerPrefs.SetFloat("Energy", 9);
        // This completion raises Energy from 9 to 10, records 2 stars for level 2 and unlocks up
        // to level 3. It pays 100 for the level, 50 for the star and 15 for three rings, 165 in
        // all.
        LevelCompleteUI complete = LevelComplete();
        Assert.Equal(10, PlayerPrefs.GetFloat("Energy"));
        Assert.Equal(2, LevelSelection.GetTotalStarsInEachLevel(2));
        Assert.Equal(3, LevelSelection.GetTotalUnlockLevels());
        Assert.Equal(new[] { "100", "50", "15", "165" }, new[] { complete.levelBonus_lbl.text, complete.starCollectBonus_lbl.text, complete.ringBonus_lbl.text, complete.totalBonus_lbl.text });
        Assert.Equal(165, Constants.GetTotalScore());

        // A second completion with no star, a death and no rings pays only the 100 level bonus,
        // bringing the total score to 265, and leaves energy at 10 and level 2's stars at 2.
        UIController.LevelStar = 0;
        UIManager.isPlayerDieOnce = true;
        UIManager.isStarCollect = false;
        UIManager.RingCrossingCounter = 0;
        complete = LevelComplete();
        Assert.Equal(10, PlayerPrefs.GetFloat("Energy"));
        Assert.Equal(2, LevelSelection.GetTotalStarsInEachLevel(2));
        Assert.Equal("100", complete.totalBonus_lbl.text);
        Assert.Equal(265, Constants.GetTotalScore());

        // NextPressed resumes time from 0 and loads MainMenu.
        Time.timeScale = 0;
        complete.NextPressed();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
