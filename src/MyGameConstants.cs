/// <summary>
/// The game state that is handed from one scene to the next.
/// </summary>
public static class MyGameConstants
{
    public static int currentLevel = 0;
    public static int gunNo = 1;
    public static bool isAssaultMode = true;
    public static bool isJoystick = false;
    public static int sceneToLoad = 1;
    public static int takeToScreen = 0;
    public static int watchVideo = -1;
    public static bool isWatchVideo = false;
    public static bool shouldSkip = false;
    public static bool shouldSkipBuyDialog = false;
    public static int totalLevels = 19;

    /// <summary>
    /// Puts back the one-shot flags; level, gun, mode, control choice and scene stay, so a restart
    /// replays the same level.
    /// </summary>
    public static void Reset()
    {
        watchVideo = -1;
        isWatchVideo = false;
        takeToScreen = 0;
        shouldSkip = false;
        shouldSkipBuyDialog = false;
    }
}
