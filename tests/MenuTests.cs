/*
 * Starts the menu scene through Host and checks what it shows and does: the manager carried into a
 * level, saved preferences turned into volume, statistics, badges and key bindings, the music
 * players, the typed message box, the list entries, the viewport layout, the texture focus and the
 * rating prompt's analytics. Each test moves time with Play or single EngineHost frames and reads
 * results from named scene objects through the Find and Text helpers. Those names must match
 * objects that are active in the menu scene.
 */
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// GameObject.Find only sees active objects, so a missing or inactive name gives null and the
    /// GetComponent call then throws.
    /// </summary>
    static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// Labels are compared as exact strings, including the line breaks they are formatted with.
    /// </summary>
    static string Text(string name)
    {
        return Find<GUIText>(name).text;
    }

    [Fact]
    public void MenuManagerIsTheManagerKeptIntoTheLevel()
    {
        Host.StartLevel("menu");
        Assert.Equal("menu", EngineHost.ActiveScene);
        Assert.NotNull(Find<MenuManager>("Manager"));

        // level1 is the scene that builds the selected mission, so the name is set before it
        // loads.
        Master.SelectedLevelName = "Mission01";
        SceneManager.LoadScene("level1");
        // SceneManager.LoadScene completes on the next frame, not inside the call, so one frame is
        // stepped before the scene is checked.
        EngineHost.Step(Play.Frame);

        Assert.Equal("level1", EngineHost.ActiveScene);
        // The menu's Music object does not survive the load, while a MenuManager is still found in
        // level1.
        Assert.Null(GameObject.Find("Music"));
        Assert.NotNull(Object.FindObjectOfType<MenuManager>());
    }

    [Fact]
    public void GUIMainAppliesTheSavedMusicVolume()
    {
        Host.StartLevel("menu");
        // The volume is saved after the menu has started, and only one frame runs before both
        // AudioSources are compared with it.
        PlayerPrefs.SetFloat("MusicVolume", 0.25f);
        EngineHost.Step(Play.Frame);

        Assert.Equal(0.25f, Find<AudioSource>("Music").volume);
        Assert.Equal(0.25f, Find<AudioSource>("RandomMusic").volume);
    }

    [Fact]
    public void MenuMusicPlaysTheIntroThenLoopsTheTune()
    {
        Host.StartLevel("menu");
        MenuMusic music = Find<MenuMusic>("Music");
        AudioSource source = music.GetComponent<AudioSource>();
        Play.Seconds(0.5f);
        // At 0.5 s the intro is playing; within the next 2 s ClipNormal must replace it, after
        // which the source loops on its own and MenuMusic has disabled itself.
        Assert.Same(music.ClipIntro, source.clip);
        Assert.True(source.isPlaying);

        Assert.True(Play.Until(() => source.clip == music.ClipNormal, 2f));
        Play.Seconds(3f);

        Assert.True(source.isPlaying);
        Assert.True(source.loop);
        Assert.False(music.enabled);
    }

    [Fact]
    public void RandomMusicPlaysOneOfItsClips()
    {
        Host.StartLevel("menu");
        RandomMusic music = Find<RandomMusic>("RandomMusic");
        AudioSource source = music.GetComponent<AudioSource>();
        EngineHost.Step(Play.Frame);
        Assert.True(source.isPlaying);
        // The playing clip's name with the Audio/Music/ prefix must be one of the paths in
        // ClipResources, so the list holds prefixed paths while clip names lack the prefix.
        Assert.Contains("Audio/Music/" + source.clip.name, music.ClipResources);

        music.PlayClip(1);

        Assert.Equal("Track2", source.clip.name);
        Assert.True(source.isPlaying);
    }

    [Fact]
    public void MenuMessageTypesItsTextAfterTheDelayThenHides()
    {
        Host.StartLevel("menu");
        Master.Paused = false;
        MenuMessage box = GameObject.Find("UI Root").transform.Find("MenuMessage").GetComponent<MenuMessage>();
        AudioSource typing = box.GetComponent<AudioSource>();

        // With a 0.5 s delay nothing is typed at 0.3 s; by 0.6 s part of the text shows, by 1.6 s
        // all of it, and by 2.6 s the box is hidden and its label cleared.
        box.DisplayMessage("WELCOME ABOARD", 2f, 0.5f);
        Play.Seconds(0.3f);
        Assert.True(box.gameObject.activeSelf);
        Assert.Equal(string.Empty, box.Label.text);

        Play.Seconds(0.3f);
        Assert.InRange(box.Label.text.Length, 1, 13);
        // xUnit's StartsWith takes the expected start first, so this checks that the partly typed
        // label is a prefix of the full message.
        Assert.StartsWith(box.Label.text, "WELCOME ABOARD");
        // The typing sound plays only while characters are being added, and it has stopped once
        // the text is complete.
        Assert.True(typing.isPlaying);

        Play.Seconds(1f);
        Assert.Equal("WELCOME ABOARD", box.Label.text);
        Assert.False(typing.isPlaying);

        Play.Seconds(1f);
        Assert.False(box.gameObject.activeSelf);
        Assert.Equal(string.Empty, box.Label.text);
    }

    [Fact]
    public void MoreBoxLoadsItsIconAndOpensItsLinkWithAnEvent()
    {
        Host.StartLevel("menu");
        MoreBox local = Find<MoreBox>("MoreBox1");
        MoreBox remote = Find<MoreBox>("MoreBox2");
        // As the menu's list builder fills the entries, before their Start.
        local.LoadItem("SkyRun", "Sky Run", "Fly through the rings", "http://www.gamestudio.example/skyrun");
        remote.LoadItem("http://www.gamestudio.example/icons/deepdive.png", "Deep Dive", "Dive deep");
        Play.Seconds(0.1f);

        // An entry loaded with an icon name and a link shows a texture named after the icon; one
        // loaded with a URL as its icon still has no texture after 0.1 s.
        Assert.Equal("SkyRun", local.TexIcon.mainTexture.name);
        Assert.Null(remote.TexIcon.mainTexture);

        GameObject.Find("MoreBox1").SendMessage("ItemClick");

        Assert.Equal(new[] { "http://www.gamestudio.example/skyrun" }, EngineHost.OpenedUrls);
        // The event uses the entry's title with its space turned into an underscore, so "Sky Run"
        // becomes Sky_Run after MAINMORE:Choose.
        Assert.Equal(new[] { "MAINMORE:Choose:Sky_Run" }, GameAnalytics.Events);
    }

    [Fact]
    public void KeyBoundInTheMenuDrivesTheThrottleInFlight()
    {
        Host.StartLevel("menu");
        Play.Seconds(0.1f);
        try
        {
            // changeClick starts the capture; after the Return press the label still reads PRESS
            // KEY..., so it is P below that becomes the binding.
            GameObject.Find("KeyThrottleUp").SendMessage("changeClick");
            EngineHost.SetKey(KeyCode.Return, true);
            Play.Seconds(0.1f);
            EngineHost.SetKey(KeyCode.Return, false);
            Assert.Equal("PRESS KEY...", Text("KeyThrottleUp"));

            EngineHost.SetKey(KeyCode.P, true);
            Play.Seconds(0.1f);
            EngineHost.SetKey(KeyCode.P, false);
            Assert.Equal("[ P ]", Text("KeyThrottleUp"));
            // The binding is saved as the KeyCode's integer under the control's name, and that
            // saved value carries it into the level.
            Assert.Equal((int)KeyCode.P, PlayerPrefs.GetInt("KeyThrottleUp"));

            // From the menu to a level as the game goes: the preferences stay.
            Master.SelectedLevelName = "Mission01";
            SceneManager.LoadScene("level1");
            EngineHost.Step(Play.Frame);
            // Waits up to 10 s for the level to reach PLAYING before any key is pressed.
            Assert.True(Play.Until(() => Master.GameState == eGameState.PLAYING, 10f));
            Aircraft aircraft = Level.ActiveLevel.ActiveAircraft;
            float before = aircraft.Potenza;

            EngineHost.SetKey(KeyCode.Q, true);
            Play.Seconds(0.1f);
            EngineHost.SetKey(KeyCode.Q, false);
            // Q leaves the throttle unchanged, while the bound P raises Potenza by 0.1 for one
            // press, compared to three decimals.
            Assert.Equal(before, aircraft.Potenza);

            EngineHost.SetKey(KeyCode.P, true);
            Play.Seconds(0.1f);
            EngineHost.SetKey(KeyCode.P, false);
            Assert.Equal(before + 0.1f, aircraft.Potenza, 3);
        }
        finally
        {
            // The saved binding is deleted and InputKeys reloaded, so later tests start without P
            // bound.
            PlayerPrefs.DeleteKey("KeyThrottleUp");
            InputKeys.Load();
        }
    }

    [Fact]
    public void StatisticsLabelsShowTheSavedValues()
    {
        Host.StartLevel("menu");
        // Saved before the frame, these are formatted with separators and two line breaks (1234567
        // → "1,234,567\n\n"), and seconds become minutes and seconds (83 → 01:23, 95 → 01:35).
        PlayerPrefs.SetInt("StatRectangles", 1234567);
        PlayerPrefs.SetString("StatLastMission", "Mission03");
        PlayerPrefs.SetInt("StatTimeMission01", 83);
        PlayerPrefs.SetInt("StatTimeMission02", 95);
        EngineHost.Step(Play.Frame);

        Assert.Equal("1,234,567\n\n", Text("Results"));
        Assert.Equal("Mission03", Text("LastMission"));
        Assert.True(Find<GUIText>("LastMission").enabled);
        Assert.Equal("01:23", Text("TimeMission01"));
        Assert.True(Find<GUIText>("TimeMission01").enabled);
        // Mission02's time is set but hidden until that tutorial is reached.
        Assert.Equal("01:35", Text("TimeMission02"));
        Assert.False(Find<GUIText>("TimeMission02").enabled);
    }

    [Fact]
    public void AchievementBadgesShowAtFullProgress()
    {
        Host.StartLevel("menu");
        // 100 shows the badge, while a value just below it, such as 99.5, leaves it hidden.
        PlayerPrefs.SetFloat("AchLandCarrier", 100f);
        PlayerPrefs.SetFloat("AchLandAirbase", 99.5f);
        EngineHost.Step(Play.Frame);

        Assert.True(Find<GUITexture>("AchLandCarrier").enabled);
        Assert.False(Find<GUITexture>("AchLandAirbase").enabled);
    }

    [Fact]
    public void ElementsAreLaidOutInViewportUnits()
    {
        // On a 1280×720 screen, viewport widths are scaled by 720/1280 so that shapes keep their
        // proportions.
        EngineHost.SetScreen(1280, 720);
        Host.StartLevel("menu");
        Find<TextString>("LastMission").PlatformANDROID = false;
        EngineHost.Step(Play.Frame);

        // Scaled by height, 0.05 high; its top left 0.05 in from the left and 0.1 down from the top.
        Transform results = GameObject.Find("Results").transform;
        // 0.05 high times 720/1280 gives 0.028125 wide. The position is the centre: 0.05 +
        // 0.028125/2 = 0.0640625 across and 1 − 0.1 − 0.05/2 = 0.875 up.
        Assert.Equal(0.028125f, results.localScale.x, 5);
        Assert.Equal(0.05f, results.localScale.y, 5);
        Assert.Equal(0.0640625f, results.localPosition.x, 5);
        Assert.Equal(0.875f, results.localPosition.y, 5);
        // The button keeps its 128×64 texture's proportions, its bottom right 0.05 in from the edges.
        Transform button = GameObject.Find("BtnStart").transform;
        // 0.1 high with a 2:1 texture gives 0.2 × 720/1280 = 0.1125 wide. Centred 0.05 from the
        // right, x = 1 − 0.05 − 0.05625 = 0.89375, and 0.05 from the bottom, y = 0.05 + 0.05 =
        // 0.1.
        Assert.Equal(0.1125f, button.localScale.x, 5);
        Assert.Equal(0.1f, button.localScale.y, 5);
        Assert.Equal(0.89375f, button.localPosition.x, 5);
        Assert.Equal(0.1f, button.localPosition.y, 5);
        // With PlatformANDROID cleared, LastMission is no longer found as an active object after
        // the frame.
        Assert.Null(GameObject.Find("LastMission"));
    }

    [Fact]
    public void TextureButtonSwapsItsTextureWithTheFocus()
    {
        Host.StartLevel("menu");
        AnTextureControl button = Find<AnTextureControl>("BtnStart");
        GUITexture texture = button.GetComponent<GUITexture>();
        Master.InputKeyboard = true;
        // Focus is set directly with keyboard input on, and the texture follows it on the next
        // frame.
        button.Focused = true;
        EngineHost.Step(Play.Frame);
        Assert.Same(button.textureOn, texture.texture);

        // As the focus system moves the focus.
        button.LostFocus();
        Assert.Same(button.textureNormal, texture.texture);
        button.GotFocus();
        Assert.Same(button.textureOn, texture.texture);

        // Disabling the control drops its focus, restores the normal texture and hides the
        // GUITexture; enabling it shows the texture again.
        button.enabled = false;
        Assert.False(button.Focused);
        Assert.Same(button.textureNormal, texture.texture);
        Assert.False(texture.enabled);
        button.enabled = true;
        Assert.True(texture.enabled);

        // A control without a texture takes the focus too.
        AnTextureControl bare = new GameObject("Bare").AddComponent<AnTextureControl>();
        // GotFocus sets Focused even with no GUITexture present to swap.
        bare.GotFocus();
        Assert.True(bare.Focused);
    }

    [Fact]
    public void RatingPromptAnswersAreReported()
    {
        Host.StartLevel("menu");
        UniRate rate = Find<UniRate>("Rate");

        // Each Raise call is expected to log a Prompt event followed by its own answer, in call
        // order, giving six events for three calls.
        rate.RaiseUserAttemptToRate();
        rate.RaiseUserDeclinedToRate();
        rate.RaiseUserWantReminderToRate();

        Assert.Equal(new[]
        {
            "POPUPRATE:Prompt", "POPUPRATE:AttemptToRate", "POPUPRATE:Prompt", "POPUPRATE:DeclinedToRate",
            "POPUPRATE:Prompt", "POPUPRATE:WantReminderToRate"
        }, GameAnalytics.Events);
    }
}
