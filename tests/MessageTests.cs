using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

/// <summary>
/// The level's messages (GUIMessage through Level.ShowMessage, the intro's GUIMessageIntro, the
/// HUD's GUIMessagebox), the radio and the analytics events.
/// </summary>
public class MessageTests
{
    [Fact]
    public void MessageTypesWithBarAndSoundThenCloses()
    {
        Level level = Play.Level("Mission02");
        GUIMessage message = level.Gui.GetComponent<GUIManager>().GUIMessage;
        AudioSource typing = message.GetComponent<AudioSource>();
        const string text = "Radar contact. Check six.";
        level.ShowMessage(text, 2f, 0.5f);
        Play.Seconds(0.3f);
        Assert.True(message.gameObject.activeSelf);
        Assert.Equal(string.Empty, message.Label.text);
        Assert.False(message.Background.enabled);

        // 40 characters a second once the delay is over, the bar shrinking toward the end.
        Play.Seconds(0.5f);
        Assert.InRange(message.Label.text.Length, 10, 14);
        Assert.StartsWith(message.Label.text, text);
        Assert.True(message.Background.enabled);
        Assert.InRange(message.Bar.width, 350, 560);
        Assert.True(typing.isPlaying);
        Play.Seconds(0.6f);
        Assert.Equal(text, message.Label.text);
        Assert.False(typing.isPlaying);
        // It closes at its end, which ends the first step: the next one shows its own message.
        Assert.Equal(0, level.CurrentStepIndex);
        Play.Seconds(1.2f);
        Assert.Equal(1, level.CurrentStepIndex);
        Assert.DoesNotContain("Radar", message.Label.text);

        // Without a duration it stays until stopped, its bar full; a pause also closes it.
        Play.Seconds(3f);
        Assert.True(message.gameObject.activeSelf);
        Assert.Equal("msg_tutorial2b", message.Label.text);
        Assert.Equal(610, message.Bar.width);
        message.Stop();
        Assert.False(message.gameObject.activeSelf);
        level.ShowMessage(text, 0f, 0f);
        Master.Paused = true;
        EngineHost.Step(Play.Frame);
        Master.Paused = false;
        Assert.False(message.gameObject.activeSelf);
    }

    [Fact]
    public void IntroAndHintBoxType()
    {
        Host.StartLevel("Mission02");
        GUIMessageIntro intro = Level.ActiveLevel.Gui.GetComponent<GUIManager>().GUIMessageIntro;
        Play.Seconds(0.1f);
        Assert.True(intro.gameObject.activeInHierarchy);
        Assert.True(intro.GetComponent<AudioSource>().isPlaying);
        Play.Seconds(0.5f);
        Assert.Equal("tutorial02", intro.Label.text);
        Assert.False(intro.GetComponent<AudioSource>().isPlaying);
        Play.Until(() => Master.GameState == eGameState.PLAYING, 10f);
        Play.Seconds(0.1f);
        Assert.False(intro.gameObject.activeInHierarchy);

        // The hint box waits its delay, types every sentence on its own line, then hides itself.
        GUIMessagebox box = Level.ActiveLevel.Gui.GetComponentInChildren<GUIMessagebox>(true);
        GUIText label = box.GetComponent<GUIText>();
        Assert.False(label.enabled);
        Play.Seconds(2.9f);
        Assert.True(label.enabled);
        Assert.True(box.GetComponent<GUITexture>().enabled);
        string[] lines = label.text.Split('\n');
        Assert.Equal("Escape pauses the game.", lines[0]);
        Assert.Equal(" Left Shift picks the next radar target.", lines[1]);
        Play.Seconds(3.5f);
        Assert.False(label.enabled);
        Assert.False(box.enabled);
    }

    [Fact]
    public void RadioPlaysQueuesAndOkMessages()
    {
        Level level = Play.Level("Mission02");
        AudioRadio radio = level.Gui.GetComponentInChildren<AudioRadio>();
        AudioSource voice = radio.GetComponent<AudioSource>();
        Assert.Equal(0.7f, voice.volume);

        // The last step's clip; one more waits for it, an ok message is dropped meanwhile.
        level.SetStep(8);
        Assert.True(voice.isPlaying);
        Assert.Equal("destroy", voice.clip.name);
        radio.AddAudioMessage("approachrefuel");
        radio.AddAudioOkMessage();
        Assert.Equal("destroy", voice.clip.name);
        Play.Seconds(1.1f);
        Assert.True(voice.isPlaying);
        Assert.Equal("approachrefuel", voice.clip.name);
        Play.Seconds(1.1f);
        Assert.False(voice.isPlaying);
        Assert.False(radio.enabled);

        radio.AddAudioOkMessage();
        Assert.True(voice.isPlaying);
        Assert.Contains(voice.clip.name, new[] { "ok1", "ok2", "ok3", "ok4" });
        Assert.True(radio.enabled);
        // Only while playing.
        Play.Seconds(1.1f);
        level.GameOver();
        radio.AddAudioOkMessage();
        Assert.False(voice.isPlaying);
    }

    [Fact]
    public void AnalyticsEventsJoinTheirParts()
    {
        GameAnalytics.Events.Clear();
        RAnalytics.DesignEvents("GAMEPAUSE", "Resume");
        RAnalytics.DesignEvents("WORLDSUPREMACY", "Live", null, "", "Easy_Menu");
        Assert.Equal(new[] { "GAMEPAUSE:Resume", "WORLDSUPREMACY:Live::Easy_Menu" }, GameAnalytics.Events);
    }
}
