using UnityEngine;
using static WorldPrefabs;

/// <summary>
/// The menu scene, a blank placeholder: the Manager (MenuManager, GUIMain), the music players, the
/// message box, the "More games" entries, the rating prompt, and the legacy-GUI screens with the
/// key bindings, the statistics labels, the achievement badges and a texture button.
/// </summary>
public static class MenuScene
{
    const string MenuArt = "Menu/";
    const string MusicArt = "Audio/Music/";

    /// <summary>The bindings that InputKeys loads, by the names they are saved under.</summary>
    static readonly string[] KeyPrefCodes =
    {
        "KeyThrottleUp", "KeyThrottleDown", "KeyFlaps", "KeyGear", "KeyAirbrake", "KeyHook", "KeyLaunch",
        "KeyCombatMode", "KeyChangeWeapon", "KeyFire", "KeyView", "KeyMap", "KeyVertical", "KeyRefuel"
    };

    public static void Register()
    {
        EngineHost.RegisterScene("menu", Build);
        EngineHost.RegisterBlankArt(MenuArt, typeof(Texture2D));
    }

    public static void Build()
    {
        // MenuManager's Awake renames it "Manager".
        new GameObject("MenuManager", typeof(MenuManager), typeof(GUIMain));

        GameObject music = new GameObject("Music", typeof(AudioSource), typeof(MenuMusic));
        MenuMusic menuMusic = music.GetComponent<MenuMusic>();
        menuMusic.ClipIntro = Resources.Load<AudioClip>(MusicArt + "MenuIntro");
        menuMusic.ClipNormal = Resources.Load<AudioClip>(MusicArt + "MenuLoop");
        // The source holds the intro and plays it on awake, as the engine does with a clip set in
        // the inspector; MenuMusic loops ClipNormal once the intro has ended.
        AudioSource source = music.GetComponent<AudioSource>();
        source.clip = menuMusic.ClipIntro;
        source.Play();

        GameObject random = new GameObject("RandomMusic", typeof(AudioSource), typeof(RandomMusic));
        random.GetComponent<RandomMusic>().ClipResources = new[] { MusicArt + "Track1", MusicArt + "Track2", MusicArt + "Track3" };

        GameObject ui = new GameObject("UI Root");
        MessageBox(ui);
        MoreBox(ui, "MoreBox1", "Sky Run", "http://www.gamestudio.example/skyrun");
        MoreBox(ui, "MoreBox2", "Deep Dive", "http://www.gamestudio.example/deepdive");
        new GameObject("Rate", typeof(UniRate), typeof(UnirateHandler));

        GameObject screen = new GameObject("MenuGUI");
        for (int i = 0; i < KeyPrefCodes.Length; i++)
        {
            GameObject key = Child(screen, KeyPrefCodes[i], new Vector3(0.3f, 0.9f - i * 0.05f, 0f), typeof(GUIText));
            key.AddComponent<InputKeyText>().KeyPrefCode = KeyPrefCodes[i];
        }
        Element<TextResults>(screen, "Results", 0.05f, 0.10f);
        Element<TextString>(screen, "LastMission", 0.05f, 0.20f).VariableName = "StatLastMission";
        TextTime time1 = Element<TextTime>(screen, "TimeMission01", 0.05f, 0.30f);
        time1.VariableName = "StatTimeMission01";
        time1.Level = 1;
        TextTime time2 = Element<TextTime>(screen, "TimeMission02", 0.05f, 0.40f);
        time2.VariableName = "StatTimeMission02";
        time2.Level = 2;
        Badge(screen, "AchLandCarrier", 0.05f);
        Badge(screen, "AchLandAirbase", 0.20f);

        GameObject start = Child(screen, "BtnStart", Vector3.zero, typeof(GUITexture));
        AnTextureControl button = start.AddComponent<AnTextureControl>();
        button.textureNormal = new Texture2D(128, 64, TextureFormat.RGBA32, false) { name = "btn_start" };
        button.textureOn = new Texture2D(128, 64, TextureFormat.RGBA32, false) { name = "btn_start_on" };
        button.Align = eAnControlAlign.RIGHT;
        button.VAlign = eAnControlVAlign.BOTTOM;
        button.Offset = 0.05f;
        button.VOffset = 0.05f;
        button.ScaleFactor = 0.1f;
    }

    /// <summary>The NGUI box that types a message, hidden until shown.</summary>
    static void MessageBox(GameObject ui)
    {
        GameObject box = Child(ui, "MenuMessage", Vector3.zero, typeof(UISprite), typeof(AudioSource));
        AudioSource typing = box.GetComponent<AudioSource>();
        typing.clip = Resources.Load<AudioClip>("Audio/Menu/Typing");
        typing.loop = true;
        MenuMessage message = box.AddComponent<MenuMessage>();
        message.Background = box.GetComponent<UISprite>();
        message.Label = Child(box, "Label", Vector3.zero, typeof(UILabel)).GetComponent<UILabel>();
        box.SetActive(false);
    }

    /// <summary>A "More games" entry with the values its inspector holds.</summary>
    static void MoreBox(GameObject ui, string name, string title, string url)
    {
        GameObject go = Child(ui, name, Vector3.zero);
        MoreBox box = go.AddComponent<MoreBox>();
        box.TexIcon = Child(go, "Icon", Vector3.zero, typeof(UITexture)).GetComponent<UITexture>();
        box.LblTitle = Child(go, "Title", Vector3.zero, typeof(UILabel)).GetComponent<UILabel>();
        box.LblDescription = Child(go, "Description", Vector3.zero, typeof(UILabel)).GetComponent<UILabel>();
        box.LblTitle.text = title;
        box.Url = url;
    }

    /// <summary>A statistics label, anchored to the screen's top left.</summary>
    static T Element<T>(GameObject screen, string name, float offset, float vOffset) where T : AnElement
    {
        T element = Child(screen, name, Vector3.zero, typeof(GUIText)).AddComponent<T>();
        element.Align = eAnControlAlign.LEFT;
        element.VAlign = eAnControlVAlign.TOP;
        element.Offset = offset;
        element.VOffset = vOffset;
        element.ScaleFactor = 0.05f;
        return element;
    }

    static void Badge(GameObject screen, string variableName, float offset)
    {
        GameObject go = Child(screen, variableName, Vector3.zero, typeof(GUITexture));
        go.GetComponent<GUITexture>().texture = Resources.Load<Texture2D>(MenuArt + "Achievements/" + variableName);
        AnTextureAch badge = go.AddComponent<AnTextureAch>();
        badge.VariableName = variableName;
        badge.Align = eAnControlAlign.RIGHT;
        badge.VAlign = eAnControlVAlign.TOP;
        badge.Offset = offset;
        badge.VOffset = 0.05f;
        badge.ScaleFactor = 0.1f;
    }
}
