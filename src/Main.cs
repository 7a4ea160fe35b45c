/// <summary>
/// Static sound and music settings, both volumes starting at 1, and the player ship.
/// </summary>
public static class Main
{
    // Variables
    public static bool SettingsSoundsMuted;
    public static float SettingsSoundsVolume = 1f;
    public static bool SettingsMusicMuted;
    public static float SettingsMusicVolume = 1f;

    // References
    public static PlayerShip PlayerShip;
}
