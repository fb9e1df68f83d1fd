// Stand-in for the NGUI user-interface plug-in: Localization.
public static class Localization
{
    /// <summary>
    /// The localised text for the key. NGUI gives the key back when it has no localisation data
    /// for it; no localisation data ships with the game, so the key always comes back.
    /// </summary>
    public static string Get(string key)
    {
        return key;
    }
}
