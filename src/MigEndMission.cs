using UnityEngine;

/// <summary>
/// The end-of-mission panel. Setup shows whether every step of the level was accomplished and the
/// level's time, and hides the Next button and the debriefing message: a level's win or game-over
/// summary shows them after Setup when it has something to say.
/// </summary>
public class MigEndMission : MonoBehaviour
{
    public UILabel LblResult;
    public UILabel LblTime;
    public GameObject BtnNext;
    public GameObject MessageTab;
    public UILabel LblDebriefingMessageText;

    public void Setup()
    {
        BtnNext.SetActive(false);
        MessageTab.SetActive(false);
        LblDebriefingMessageText.gameObject.SetActive(false);

        bool accomplished = Level.ActiveLevel.Steps.TrueForAll(step => step.Accomplished);
        LblResult.text = Localization.Get(accomplished ? "msg_missioncompleted" : "msg_missionfailed");

        float time = Level.ActiveLevel.LevelTime;
        int min = Mathf.FloorToInt(time / 60);
        LblTime.text = string.Format("{0:00}:{1:00}", min, Mathf.FloorToInt(time - min * 60));
    }
}
