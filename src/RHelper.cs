/*
 * Maps game values to UI assets: a star rating to a sprite name, a difficulty level to a colour,
 * and a scenario's difficulty to its progress within its level band. The methods are static and
 * use Master's threshold table as their only outside state.
 */
using UnityEngine;

public class RHelper
{
    /// <summary>
    /// Picks the half-star bucket at or below the rating, except that the top bucket starts at
    /// 4.75; for example 3.7 gives stars_35 and 4.8 gives stars_50. Negative ratings, and NaN
    /// (which fails every comparison), give stars_00.
    /// </summary>
    public static string GetStarsSpriteName(float Stars)
    {
        if (Stars < 1)
            return "stars_00";
        else if (Stars >= 1 && Stars < 1.5)
            return "stars_10";
        else if (Stars >= 1.5 && Stars < 2)
            return "stars_15";
        else if (Stars >= 2 && Stars < 2.5)
            return "stars_20";
        else if (Stars >= 2.5 && Stars < 3)
            return "stars_25";
        else if (Stars >= 3 && Stars < 3.5)
            return "stars_30";
        else if (Stars >= 3.5 && Stars < 4)
            return "stars_35";
        else if (Stars >= 4 && Stars < 4.5)
            return "stars_40";
        else if (Stars >= 4.5 && Stars < 4.75)
            return "stars_45";
        else if (Stars >= 4.75)
            return "stars_50";
        else
            return "stars_00";
    }

    public static Color GetColorForDifficulty(MngScenario scenario)
    {
        Color[] colors = { new Color32(0, 255, 0, 255), new Color32(255, 204, 0, 255), new Color32(255, 51, 51, 255) };
        // The table has three entries, so only levels 0 to 2 are valid; any other level throws
        // IndexOutOfRangeException.
        return colors[scenario.DifficultLevel];
    }

    public static Color GetColorForDifficulty(int difficultLevel)
    {
        // Same table as the scenario overload, for callers that hold just the level.
        Color[] colors = { new Color32(0, 255, 0, 255), new Color32(255, 204, 0, 255), new Color32(255, 51, 51, 255) };
        return colors[difficultLevel];
    }

    public static float GetDifficultyLevelParam(ref MngScenario scenario)
    {
        // The share of the current level's band, from the level below's threshold to its own.
        float Soglie = Master.SoglieLivelliDifficolta[scenario.DifficultLevel];
        // Level 0 has no level below it, so its band starts at zero.
        float SoglieLow = 0;
        if (scenario.DifficultLevel > 0)
        {
            SoglieLow = Master.SoglieLivelliDifficolta[scenario.DifficultLevel - 1];
        }
        // Clamped to 0..1, e.g. difficulty 15 with lower 10 and threshold 20 gives 0.5.
        return Mathf.Clamp01((scenario.Difficulty - SoglieLow) / (Soglie - SoglieLow));
    }
}
