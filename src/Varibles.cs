/// <summary>
/// Flags the scripts share. Static, so they survive a scene load.
/// </summary>
public static class Varibles
{
    public static bool speedActive;
    public static bool loose;
    public static bool unDead;
    public static bool isHeJump;
    public static bool platformSpeed;
    public static bool SlowerMode;
    public static bool slowPerck;
    public static bool backToPrevios;
    public static bool throughBarier;
    public static bool RotateCamera;
    public static bool RotateCameraBack;
    public static bool SpawnBanana;
    public static bool getCoinst;
    public static bool insurancePerk;
    public static bool x2PerkActive;
    public static int passingCount;

    // Per-second perk countdowns in PlayerMoving
    public static bool HSTime;
    public static bool SDTime;
    public static bool CGTime;
    public static bool X2PerkTime;
    public static bool ADTime;

    // The shop's score shows until ByPerks blinks it
    public static bool FlashText = true;
    // Loose turns it off
    public static bool CarMove = true;

    public static void SlowModeOn()
    {
        SlowerMode = true;
    }

    public static void SlowModeOff()
    {
        SlowerMode = false;
    }

    // God mode: UnDeadPerk clears unDead itself a second after HighSpeedOff
    public static void HighSpeedOn()
    {
        platformSpeed = true;
        unDead = true;
    }

    public static void HighSpeedOff()
    {
        platformSpeed = false;
    }

    public static void _True()
    {
        speedActive = true;
        loose = false;
    }

    public static void _False()
    {
        speedActive = false;
    }
}
