using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

/// <summary>
/// The in-game screens of GUIManager: its buttons (pressed as the input script presses them),
/// the result panels and the message box.
/// </summary>
public class GuiManagerTests
{
    static GUIManager Gui()
    {
        return Level.ActiveLevel.Gui.GetComponent<GUIManager>();
    }

    /// <summary>An NGUI button press on the object that holds its handler, then a frame.</summary>
    static void Click(GameObject target, string handler)
    {
        target.SendMessage(handler);
        EngineHost.Step(Play.Frame);
    }

    static string LastEvent()
    {
        return GameAnalytics.Events[GameAnalytics.Events.Count - 1];
    }

    [Fact]
    public void PauseClickPausesAndResumes()
    {
        Level level = Play.Level("Mission02");
        GUIManager gui = Gui();
        Assert.True(gui.GUIMessage.gameObject.activeSelf);

        Click(gui.gameObject, "PauseClick");
        Assert.True(Master.Paused);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(gui.Paused.activeSelf);
        Assert.False(gui.InGame.activeSelf);
        Assert.False(gui.GUIMessage.gameObject.activeSelf);
        Assert.Equal(1f, gui.Paused.GetComponent<MigPause>().TexBackground.alpha);
        // Paused, the map and view buttons do nothing.
        Click(gui.gameObject, "MapClick");
        Click(gui.gameObject, "ViewClick");
        Assert.False(level.MapMode);
        Assert.Equal(0, Master.CameraView);

        Click(gui.gameObject, "PauseClick");
        Assert.False(Master.Paused);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(gui.InGame.activeSelf);
        Assert.False(gui.Paused.activeSelf);
        Assert.Equal("GAMEPAUSE:Resume:TRAINING_Mission02_Resume", LastEvent());

        // Played from a remote controller, the pause panel's background is half transparent.
        Master.RemoteControlled = true;
        try
        {
            Click(gui.gameObject, "PauseClick");
            Assert.True(gui.Paused.activeSelf);
            Assert.Equal(0.5f, gui.Paused.GetComponent<MigPause>().TexBackground.alpha);
        }
        finally
        {
            Master.RemoteControlled = false;
        }
    }

    [Fact]
    public void MapViewAndCalibrateButtons()
    {
        Level level = Play.Level("Mission02");
        GUIManager gui = Gui();
        Click(gui.gameObject, "MapClick");
        Assert.True(level.MapMode);
        Assert.True(gui.Map.gameObject.activeSelf);
        Assert.False(gui.InGame.activeSelf);
        Assert.Same(gui.Map.gameObject, ViewMaster.ActiveViewManager);
        Click(gui.Map.gameObject, "BackClick");
        Assert.False(level.MapMode);
        Assert.False(gui.Map.gameObject.activeSelf);
        Assert.True(gui.InGame.activeSelf);

        Click(gui.gameObject, "ViewClick");
        Assert.Equal(1, Master.CameraView);
        Assert.False(level.MainCamera.GetComponent<Camera>().enabled);
        Assert.True(level.CockpitCamera.GetComponent<Camera>().enabled);
        Click(gui.gameObject, "ViewClick");
        Click(gui.gameObject, "ViewClick");
        Assert.Equal(0, Master.CameraView);
        Assert.True(level.MainCamera.GetComponent<Camera>().enabled);

        // Calibrating takes the present tilt as level, and pauses.
        Click(gui.gameObject, "CalibrateClick");
        Assert.True(Master.Paused);
        Assert.Equal("GAMEPAUSE:Calibrate:TRAINING_Mission02_Calibrate", LastEvent());
    }

    [Fact]
    public void ExitRestartHomeAndNext()
    {
        Level level = Play.Level("Mission02");
        GUIManager gui = Gui();
        Click(gui.gameObject, "ExitClick");
        Assert.Equal(eGameState.END, Master.GameState);
        Assert.True(gui.Gameover.activeSelf);
        Assert.False(gui.InGame.activeSelf);
        MigEndMission end = gui.Gameover.GetComponent<MigEndMission>();
        Assert.Equal("msg_missionfailed", end.LblResult.text);
        Assert.False(end.BtnNext.activeSelf);
        Assert.Equal("TRAINING:Results:TrainingFail:TRAINING_Mission02_Fail", LastEvent());

        Click(gui.gameObject, "RestartClick");
        Assert.Equal("TRAINING:ResultsRetry:TRAINING_Mission02_Retry", LastEvent());
        Assert.NotSame(level, Level.ActiveLevel);
        Assert.Equal("Mission02(Clone)", Level.ActiveLevel.name);
        Assert.Equal(eGameState.INTRO, Master.GameState);

        // Next chains the tutorials; its event names the level that was played.
        Play.Until(() => Master.GameState == eGameState.PLAYING, 10f);
        Click(Gui().gameObject, "NextClick");
        Assert.Equal("TRAINING:ResultsNext:TRAINING_Mission02_Next", LastEvent());
        Assert.Equal("Mission03(Clone)", Level.ActiveLevel.name);

        // Home from the pause: back to the menu with the default jet.
        Play.Until(() => Master.GameState == eGameState.PLAYING, 10f);
        Master.Aircraft = "F16";
        Click(Gui().gameObject, "PauseClick");
        Click(Gui().gameObject, "HomeClick");
        Assert.Equal("menu", EngineHost.ActiveScene);
        // The pause's frozen time does not hold the menu's music: the intro, then the loop.
        MenuMusic music = GameObject.Find("Music").GetComponent<MenuMusic>();
        Assert.True(Play.Until(() => music.GetComponent<AudioSource>().clip == music.ClipNormal, 2f));
        Assert.Equal("F18", Master.Aircraft);
        Assert.Contains("GAMEPAUSE:Exit:TRAINING_Mission03_Exit", GameAnalytics.Events);
        Assert.Equal("TRAINING:ResultsMenu:TRAINING_Mission03_Menu", LastEvent());
    }

    [Fact]
    public void ResultPanelsAndMessageBox()
    {
        Level level = Play.Level("Mission02");
        GUIManager gui = Gui();
        // Shot down: who did it, then the end panel with the level's time.
        level.ActiveAircraft.Hit("SAM", level.ActiveAircraft.Health);
        Play.Seconds(0.1f);
        Assert.True(gui.DestroyedBy.activeSelf);
        Assert.False(gui.InGame.activeSelf);
        Assert.False(gui.GUIMessage.gameObject.activeSelf);
        Assert.Equal("SAM", gui.DestroyedBy.GetComponent<MigDestroyedBy>().LblDestroyedBy.text);
        Play.Seconds(3f);
        Assert.False(gui.DestroyedBy.activeSelf);
        Assert.True(gui.Gameover.activeSelf);
        Assert.Equal("msg_missionfailed", gui.Gameover.GetComponent<MigEndMission>().LblResult.text);
        Assert.Equal(string.Format("00:{0:00}", Mathf.FloorToInt(level.LevelTime)), gui.Gameover.GetComponent<MigEndMission>().LblTime.text);

        // The achievements panel lists those whose progress reached 100.
        MigAchievements achievements = gui.Achievements.GetComponent<MigAchievements>();
        achievements.VariableNames = new[] { "LandCarrier", "LandAirbase" };
        PlayerPrefs.SetFloat("LandAirbase" + Social.localUser.id, 100f);
        PlayerPrefs.SetFloat("LandCarrier" + Social.localUser.id, 50f);
        gui.ShowAchievements();
        Assert.True(gui.Achievements.activeSelf);
        Assert.False(gui.Gameover.activeSelf);
        Assert.Equal("LandAirbase\n", achievements.LblAchievements.text);

        // The message box freezes the game while it is open.
        gui.ShowMessageBox();
        Assert.True(gui.MessageBox.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        gui.HideMessageBox();
        Assert.False(gui.MessageBox.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }
}
