/*
 * Pins down the rules the Jobs tests rely on: distance bands for road tiles, the ribbon tile,
 * speed precedence, shop prices and limits, scene hand-offs, perk countdowns and swipe direction.
 * It uses the Jobs helpers through the static import and resets state the same way in its
 * constructor. Each case sets one input at or near a boundary and checks the single result that
 * follows.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Jobs;

// The rules the jobs rest on
public class Rules
{
    public Rules()
    {
        Fresh();
    }

    [Theory]
    [InlineData(499, "FirstRoad(Clone)")]
    [InlineData(500, "SecondRoad(Clone)")]
    [InlineData(1000, "ThirdRoad(Clone)")]
    public void RoadSetByDistanceBand(int distance, string tile)
    {
        Do("scene Main", "pref Back 1");
        Player.distanceTravel = distance;
        Do("wait 0.03");
        Assert.Equal(Enumerable.Repeat(tile, 10), GameObject.FindGameObjectsWithTag("Platform").Select(o => o.name));
    }

    [Fact]
    public void RibbonComesFirstNearTheBestDistance()
    {
        // With a best of 100 and a current distance of 50, exactly one RibbonPlatform is laid, and
        // it comes first.
        Do("scene Main", "pref Back 1", "pref Distance treveled 100");
        Player.distanceTravel = 50;
        Do("wait 0.03");
        GameObject[] tiles = GameObject.FindGameObjectsWithTag("Platform");
        Assert.Equal("RibbonPlatform(Clone)", tiles[0].name);
        Assert.Equal(1, Count("RibbonPlatform(Clone)"));
    }

    [Fact]
    public void SlowModeWinsOverHigh()
    {
        Run();
        Varibles.SlowerMode = true;
        Varibles.platformSpeed = true;
        Transform first = Host.Find("FirstRoad(Clone)").transform;
        float z = first.position.z;
        Do("wait 1");
        // With both flags on, the tile moves -3 in z per second, the slow rate rather than a
        // faster one.
        Assert.Equal(-3f, first.position.z - z, 1);
    }

    [Fact]
    public void SingleBuyPerkIsBoughtOnce()
    {
        // The second tap, 0.4 s later, charges nothing: 200 - 50 = 150.
        Do("scene Shop", "pref SD 1", "pref Player Score 200", "tap Slow_Down", "wait 0.4", "tap Slow_Down");
        Assert.Equal(150, Pref("Player Score"));
    }

    [Fact]
    public void MultiBuyPerkCounts()
    {
        // Each After_Death buy charges 50 (200 - 2×50 = 100) and adds one to AD_Perks_Count, which
        // INCount shows.
        Do("scene Shop", "pref IN 1", "pref Player Score 200", "tap After_Death", "wait 0.4", "tap After_Death");
        Assert.Equal(100, Pref("Player Score"));
        Assert.Equal(2, Pref("AD_Perks_Count"));
        Assert.Equal("Count: 2", Get<TextMesh>("INCount").text);
    }

    [Fact]
    public void UnpaidBuyChangesNothingAndBlinksTheScore()
    {
        Do("scene Shop", "pref SD 1", "pref Player Score 10", "tap Slow_Down");
        // Nothing is spent or owned. FlashText is still off at once and is on a second later.
        Assert.False(Varibles.FlashText);
        Assert.Equal(10, Pref("Player Score"));
        Assert.Equal(0, Pref("Slow_Down"));
        Do("wait 1");
        Assert.True(Varibles.FlashText);
        Assert.Equal("10", Get<UILabel>("score").text);
    }

    [Fact]
    public void UpgradeNeedsMoreThanItsCost()
    {
        // A score equal to the 300 cost is refused, so the score and the bar stay as they were.
        Do("scene Shop", "pref SD 1", "pref Player Score 300", "tap Slow_Down_Up");
        Assert.Equal(300, Pref("Player Score"));
        Assert.Equal(0, Get<UISlider>("Slow_Down_Up").sliderValue);
    }

    [Fact]
    public void UpgradeStopsAtAFullBar()
    {
        Do("scene Shop", "pref SD 1", "pref Player Score 5000");
        // Eleven taps at 300 each: ten fill the bar to 1 and level 10, costing 3000 (5000 - 3000 =
        // 2000). The eleventh charges nothing.
        for (int i = 0; i < 11; i++)
        {
            Do("tap Slow_Down_Up", "wait 0.4");
        }
        Assert.Equal(1f, Get<UISlider>("Slow_Down_Up").sliderValue);
        Assert.Equal(10, Pref("SlowDonw_Level"));
        Assert.Equal(2000, Pref("Player Score"));
    }

    [Theory]
    [InlineData("High_Speed_Up", "HS", "High speed time off")]
    [InlineData("Coins_Getter_Up", "BM", "Coins getter timer")]
    [InlineData("After_Death_Up", "IN", "After death timer")]
    public void UpgradeAddsTimeToItsPerk(string button, string platform, string timer)
    {
        // Each upgrade sets its own timer pref to 5 and leaves the slow-down timer at 0.
        Do("scene Shop", "pref " + platform + " 1", "pref Player Score 700", "tap " + button);
        Assert.Equal(5, Pref(timer));
        Assert.Equal(0, Pref("Slow down time on"));
    }

    [Fact]
    public void GiftGoesToThePerksScreenWhenAPerkIsUnseen()
    {
        // An owned BM perk that has not been watched sends the gift's exit to PerksScene instead
        // of Main.
        Do("scene GiftScenes", "pref BM 1", "tap", "wait 0.5", "tap");
        Assert.Equal("PerksScene", Application.loadedLevelName);
    }

    [Fact]
    public void PerksScreenGoesToThePendingGift()
    {
        Do("scene PerksScene", "pref HaloowenGift 1", "tap");
        Assert.Equal("GiftScenes", Application.loadedLevelName);
    }

    [Fact]
    public void DailyBonusOnTheSameDayShowsTheMenu()
    {
        // Only the day of the month is saved and compared, so the same day number shows the menu
        // at once.
        Do("scene Main", "pref Date of daly bonus " + DateTime.Now.Day, "wait 0.03");
        Assert.True(Shown("GUIObjects") && Shown("Buttons"));
        Assert.False(Shown("DailyBonusObject"));
    }

    [Fact]
    public void PerkCountdownsRefillAtZero()
    {
        Run();
        // Each flag starts a countdown from 5. After 1.1 s SDTime reads 4. By 5.6 s both flags are
        // off, AfterDeathLeft is hidden and both counters are back at 5.
        Varibles.SDTime = true;
        Varibles.ADTime = true;
        Do("wait 1.1");
        Assert.Equal(4, Player.SDTime);
        Assert.True(Shown("AfterDeathLeft"));
        Do("wait 4.5");
        Assert.False(Varibles.SDTime || Varibles.ADTime);
        Assert.False(Shown("AfterDeathLeft"));
        Assert.Equal(5, Player.SDTime);
        Assert.Equal(5, Player.ADTime);
    }

    [Theory]
    [InlineData(100, 50, "jump_forward")]
    [InlineData(100, 100, "jump")]
    [InlineData(100, -100, "down")]
    public void SwipeTellsHorizontalFromVertical(float x, float y, string clip)
    {
        Run();
        // The touch begins at (400, 300), and one frame later moves by (x, y).
        Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(400, 300) } };
        Do("wait 0.03");
        // A larger x than |y| gives jump_forward. Equal x and y gives jump, so a tie counts as
        // vertical. A negative y of the same size as x gives down.
        Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(400 + x, 300 + y) } };
        Do("wait 0.03");
        Assert.Equal(clip, Clip.name);
    }
}
