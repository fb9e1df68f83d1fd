using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Global game state shared by the scenes: the selected level, aircraft and weapon set, the
/// scenario, pause and game phase, input mode and player settings, and the object search helpers.
/// </summary>
public static class Master
{
    public static eGameState GameState = eGameState.INTRO;

    public static bool RemoteControlled;
    public static bool InputKeyboard = true;
    public static bool IsMobile;
    public static bool IsTablet;
    public static bool Replay;
    public static bool LandingPathEnabled = true;
    public static bool AudioRadioEnabled = true;
    public static bool IsWorldSupremacyValid;

    public static int CameraView;

    public static string Aircraft = "F18";
    public static MngWeaponSet20 Weaponset;

    /// <summary>A field, not a property: callers pass it by ref.</summary>
    public static MngScenario CurrentMngScenario;
    public static List<MngScenario> CurrentMngScenarioList;
    public static int CurrentMngScenarioListIndex;

    public static string SelectedLevelName { get; set; } = "Mission01";
    public static string ActiveMenu = string.Empty;

    /// <summary>The tutorials Mission01 to Mission05.</summary>
    public static int TrainingLevelsNumber = 5;

    /// <summary>Upper difficulty bound of each scenario difficulty level (easy, medium, hard).</summary>
    public static float[] SoglieLivelliDifficolta = { 10f, 20f, 30f };

    public static event EventHandler PausedChanged;

    static bool paused;

    public static bool Paused
    {
        get { return paused; }
        set
        {
            if (paused == value) return;
            paused = value;
            if (PausedChanged != null) PausedChanged(null, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The highest tutorial the player may play: the first one whose MissionCompletedNN is not set,
    /// or the last one.
    /// </summary>
    public static int TrainingLevelReached
    {
        get
        {
            int level = 1;
            while (level < TrainingLevelsNumber && PlayerPrefs.GetInt(string.Format("MissionCompleted{0:00}", level)) == 1)
                level++;
            return level;
        }
    }

    /// <summary>
    /// Back to the default aircraft and its smallest weapon set, as on leaving a level for the menu.
    /// </summary>
    public static void InitAircrafts()
    {
        Aircraft = "F18";
        Weaponset = MngAircraftLevel.Get(Aircraft).MinWeaponSets.MixSet;
    }

    /// <summary>
    /// Applies the saved music volume to the music players of the scene.
    /// </summary>
    public static void SetMusicVolume()
    {
        float volume = PlayerPrefs.GetFloat("MusicVolume", 1f);
        foreach (MenuMusic music in UnityEngine.Object.FindObjectsOfType<MenuMusic>())
            music.GetComponent<AudioSource>().volume = volume;
        foreach (RandomMusic music in UnityEngine.Object.FindObjectsOfType<RandomMusic>())
            music.GetComponent<AudioSource>().volume = volume;
    }

    /// <summary>
    /// The first descendant of root with the given name, depth first, or null.
    /// </summary>
    public static Transform FindInChildrens(Transform root, string name)
    {
        foreach (Transform child in root)
        {
            if (child.name == name) return child;
            Transform found = FindInChildrens(child, name);
            if (found != null) return found;
        }
        return null;
    }

    public static GameObject FindGO(GameObject root, string name)
    {
        Transform found = FindInChildrens(root.transform, name);
        return found != null ? found.gameObject : null;
    }

    public static Transform FindGO(Transform root, string name)
    {
        return FindInChildrens(root, name);
    }
}
