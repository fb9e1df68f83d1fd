using UnityEngine;

/// <summary>
/// The achievements panel. It lists, one a line, the achievements the player has reached: those
/// whose saved progress, the PlayerPrefs float under the variable name plus the player id as
/// AnTextureAch reads it, is 100 or more.
/// </summary>
public class MigAchievements : MonoBehaviour
{
    public string[] VariableNames;
    public UILabel LblAchievements;

    public void Setup()
    {
        string text = string.Empty;
        foreach (string variableName in VariableNames)
        {
            if (PlayerPrefs.GetFloat(variableName + Social.localUser.id, 0) >= 100f)
            {
                text += Localization.Get(variableName) + "\n";
            }
        }
        LblAchievements.text = text;
    }
}
