/// <summary>
/// Names PlayerPrefs keys as constants; several match literal keys used elsewhere, such as "Player
/// Score", "Distance treveled" and the four timer keys that UpPerkLevel increments.
/// </summary>
public static class PlayerPrefsConst
{
    public const string PLAYER_SCORE = "Player Score";
    public const string DISTANCE_TREVELED = "Distance treveled";
    public const string ALL_DISTANCE_TREVELED = "All Distance treveled";
    public const string PERKS_COUNT = "Perks_Count";
    public const string SET_SLOW_DOWN_SPEED_ON = "Slow down time on";
    public const string SET_HIGH_SPEED_OFF = "High speed time off";
    public const string SET_COINS_GETTER_SPEED = "Coins getter timer";
    public const string SET_AFTER_DEATH_SPEED = "After death timer";
    public const string NUMBER_OF_HIGHSPEED = "Number_HS";
    public const string NUMBER_OF_SLOWDOWN = "Number_SD";
    public const string NUMBER_OF_CG = "Number_CG";
    public const string DATE = "Date of daly bonus";
}
