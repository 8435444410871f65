// The start: the engine's part for one rescue level. The menu chooses mission mode 1, level 1, and the
// joystick's axes are moved as a player would: to the yellow ring, through the pickup, to the final
// destination. Saved progress is kept in PlayerPrefs.json, so a second run starts from the first.
using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

GamePlayScene.Register();
var menu = GamePlayScene.Add<UIController>("Menu");
menu.MissionModeSelected(1);
menu.LevelSelected(1);
GamePlayScene scene = GamePlayScene.Current;
float alpha = 0;
string fade = "";
bool[] shown = new bool[scene.ui.popUps.Length];

void Say(string what) { Console.WriteLine("[" + Time.time.ToString("F1") + " s] " + what); }

// Runs frames until done says so, telling what the player would see on the way.
void Play(Func<bool> done, float most = 30)
{
    for (float start = Time.time; !done() && Time.time - start < most;)
    {
        Host.Frame();
        float now = scene.fader.FaderImage.color.a;
        string fading = now > alpha ? "fades to black" : now < alpha ? "fades back in" : fade;
        if (fading != fade) Say("the screen " + fading);
        fade = fading;
        alpha = now;
        for (int i = 0; i < shown.Length; i++)
            if (scene.ui.popUps[i].activeSelf && !shown[i]) Say("popup shown: " + scene.ui.popUps[i].name);
        for (int i = 0; i < shown.Length; i++) shown[i] = scene.ui.popUps[i].activeSelf;
    }
}

Say("mission mode 1, level 1: fly to the yellow ring");
CrossPlatformInputManager.SetAxis("Vertical", 1);
Play(() => scene.ui.taskTimer.activeSelf);
CrossPlatformInputManager.SetAxis("Vertical", 0);
Say("rings crossed: " + UIManager.RingCrossingCounter + ", stars: " + UIController.LevelStar + "; the pickup begins");
Play(() => scene.flying.joyStick.activeSelf && scene.level.FinalDestinationPanel.activeSelf);
Say("the soldier is on board: fly to the final destination");
CrossPlatformInputManager.SetAxis("Horizontal", 1);
Play(() => !scene.playerController.arrowPointer.activeSelf);
CrossPlatformInputManager.SetAxis("Horizontal", 0);
Say("final destination reached");
Play(() => AudioListener.pause);

var complete = scene.ui.popUps[0].GetComponent<LevelCompleteUI>();
Console.WriteLine("Level complete: level bonus " + complete.levelBonus_lbl.text + ", star bonus " + complete.starCollectBonus_lbl.text
    + ", ring bonus " + complete.ringBonus_lbl.text + ", total " + complete.totalBonus_lbl.text);
Console.WriteLine("Saved: gold " + Constants.GetTotalCash() + ", score " + Constants.GetTotalScore() + ", stars on level 1: "
    + LevelSelection.GetTotalStarsInEachLevel(1) + ", levels unlocked: " + LevelSelection.GetTotalUnlockLevels()
    + ", energy " + PlayerPrefs.GetFloat("Energy"));
complete.NextPressed();
Console.WriteLine("Next: back to " + Application.loadedLevelName);
