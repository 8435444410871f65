using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GamePlayScene;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, clean PlayerPrefs and time at 0.
public abstract class GameTest : IDisposable
{
    protected GameTest() { Launch(); }
    public void Dispose() { Host.Reset(); }

    // A new launch of the game, in which AllAds' static copy flag starts unset again.
    protected static void Launch()
    {
        Host.Reset();
        typeof(AllAds).GetField("ObjCreated", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }

    protected static ScreenFaderSB Fader()
    {
        var fader = Add<ScreenFaderSB>();
        fader.FaderImage = fader.gameObject.AddComponent<Image>();
        return fader;
    }

    // The GamePlay scene of mission mode 1, level 1, chosen through the menu as a player does.
    protected static GamePlayScene PlayLevelOne()
    {
        Register();
        var menu = Add<UIController>();
        menu.MissionModeSelected(1);
        menu.LevelSelected(1);
        Host.Frame();
        return Current;
    }
}
