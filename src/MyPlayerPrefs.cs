/// <summary>
/// The PlayerPrefs keys.
/// </summary>
public static class MyPlayerPrefs
{
    public const string levelsUnlocked = "levelsUnlocked";
    public const string musicValue = "musicValue";
    public const string fxValue = "fxValue";
    public const string controlsSelected = "controlsSelected";
    public const string controlsSelection = "controlsSelection";
    public const string coins = "coins";
    public const string gun2 = "gun2";
    public const string gun3 = "gun3";
    public const string noReload = "noReload";
    public const string healthPacks = "healthPacks";
}
