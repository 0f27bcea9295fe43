/*
 * Checks the rules behind the gameplay directly on the built scene, mostly by setting levels,
 * scores or save fields by hand and reading the results rather than playing. Several numbers here
 * explain those in GameplayTests, such as the level-1 prices, the level thresholds and the energy
 * rate.
 */
using System;
using System.Globalization;
using System.IO;
using Xunit;

/// <summary>The rules that the gameplay rests on, related cases together.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Levels are plain fields, so setting all six to 3 changes the prices read next.
    /// </summary>
    [Fact]
    public void UpgradePricesFollowTheirFormulas()
    {
        var idle = game.idle;
        Assert.Equal(new[] { 5, 1, 5, 1, 46, 22 }, new[] { idle.Price_AddPaddle, idle.Price_AddPaddlesReaction,
            idle.Price_AddBall, idle.Price_AddBallsSpeed, idle.Price_AddScorePerHit, idle.Price_AddOfflineIncome });
        idle.lvl_AddPaddle = idle.lvl_AddPaddlesReaction = idle.lvl_AddBall = 3;
        idle.lvl_AddBallsSpeed = idle.lvl_AddScorePerHit = idle.lvl_AddOfflineIncome = 3;
        Assert.Equal(new[] { 20, 2, 15, 2, 217, 31 }, new[] { idle.Price_AddPaddle, idle.Price_AddPaddlesReaction,
            idle.Price_AddBall, idle.Price_AddBallsSpeed, idle.Price_AddScorePerHit, idle.Price_AddOfflineIncome });
        // Building the expectation with ToString("0.0") keeps it right under any current culture's
        // decimal separator.
        Assert.Equal("999", game.upgrades.FormatToK(999));
        Assert.Equal((1.5).ToString("0.0") + "K", game.upgrades.FormatToK(1500));
    }

    [Fact]
    public void MilestonesAddPaddlesBallsAndScorePerHitAtWideningGaps()
    {
        // This score pays for every upgrade, so each loop turn raises all three.
        game.Score = 100000000;
        // The gap to the next milestone is the count before it, capped at 5: levels 2, 3, 5, 8, 12, 17.
        int[] paddlesAtLevel = { 1, 2, 3, 3, 4, 4, 4, 5, 5, 5, 5, 6, 6, 6, 6, 6, 7 };
        for (int level = 2; level <= 17; level++)
        {
            game.idle.AddPaddle();
            game.idle.AddBall();
            game.idle.AddScorePerHit();
            Assert.Equal(paddlesAtLevel[level - 1], game.idle.Amount_Paddles);
            Assert.Equal(paddlesAtLevel[level - 1], game.balls.balls.Count);
            Assert.Equal(paddlesAtLevel[level - 1], game.ScorePerHit);
        }
        // After the milestone at 17 the next is 17 + 5 = 22, the gap capped at 5.
        Assert.Equal(22, SaveLoad.savedGame.next_PaddleLvlForAdd);
        Assert.Equal(17, SaveLoad.savedGame.current_BallLvlForAdd);
        // Of the seven paddles, two are expected on the left wall and one on the bottom.
        Assert.Equal(2, game.paddles.left.paddles.Count);
        Assert.Single(game.paddles.bottom.paddles);
    }

    [Fact]
    public void SomeLevelsTurnAnUpgradeIntoAVideoOfferAtMostTwoAtOnce()
    {
        var idle = game.idle;
        game.Score = 100000000;
        // Raising offline income from 5 and then 6 makes no offer.
        idle.lvl_AddOfflineIncome = 5;
        idle.AddOfflineIncome();
        Assert.False(idle.isAddOfflineIncomeForRV);
        idle.AddOfflineIncome();
        Assert.False(idle.isAddOfflineIncomeForRV);

        // Raising paddle from 10 and reaction from 9 makes both offers; with two open, raising
        // speed from 14 does not.
        idle.lvl_AddPaddle = 10;
        idle.AddPaddle();
        Assert.True(idle.isAddPaddleForRV);
        idle.lvl_AddPaddlesReaction = 9;
        idle.AddPaddlesReaction();
        Assert.True(idle.isAddReactionForRV);
        idle.lvl_AddBallsSpeed = 14;
        idle.AddBallsSpeed();
        Assert.False(idle.isAddSpeedForRV);

        // Taking an offer frees a place.
        idle.AddPaddleButtonAction();
        Assert.False(idle.isAddPaddleForRV);
        idle.lvl_AddScorePerHit = 15;
        idle.AddScorePerHit();
        Assert.True(idle.rvImage_AddScorePerHit.activeSelf);

        // At a score of 0 only an offer keeps a button interactable: reaction, index 1, is one,
        // speed, index 3, is not.
        game.Score = 0;
        Assert.True(game.upgrades.upgradeButtons[1].interactable);
        Assert.False(game.upgrades.upgradeButtons[3].interactable);
    }

    [Fact]
    public void LevelThresholdsAreStrictAndTheBonusGrowsWithTheLevel()
    {
        // A level needs a score strictly above scoresForLevel: 16 stays at 0, 17 reaches 1, 54
        // stays at 1.
        var leveling = game.leveling;
        Assert.Equal(16, leveling.scoresForLevel(1));
        Assert.Equal(54, leveling.scoresForLevel(2));
        leveling.CheckIfLevelUp(16);
        Assert.Equal(0, leveling.Level);
        leveling.CheckIfLevelUp(17);
        Assert.Equal(1, leveling.Level);
        leveling.CheckIfLevelUp(54);
        Assert.Equal(1, leveling.Level);
        Assert.Equal(11, leveling.LevelUpBonus);
        leveling.Level = 5;
        Assert.Equal(35, leveling.LevelUpBonus);
    }

    [Fact]
    public void InterstitialsFollowTheLevelUpBonusAfterLevelFiveUnlessAdsAreRemoved()
    {
        // None at level 5; at level 6 isNoAds blocks it, and clearing the flag lets the next
        // collect print one.
        game.leveling.Level = 5;
        game.leveling.CollectLevelUpBonus();
        Assert.DoesNotContain("Ad: interstitial", Output.ToString());
        game.leveling.Level = 6;
        SaveLoad.savedGame.isNoAds = 1;
        game.leveling.CollectLevelUpBonus();
        Assert.DoesNotContain("Ad: interstitial", Output.ToString());
        SaveLoad.savedGame.isNoAds = 0;
        game.leveling.CollectLevelUpBonus();
        Assert.Contains("Ad: interstitial", Output.ToString());

        game.leveling.Level = 19;
        game.leveling.LevelUp();
        Assert.Contains("Rating dialog: ", Output.ToString());
    }

    [Fact]
    public void EnergyStaysWithinItsBoundsAndDecays()
    {
        var paddles = game.paddles;
        // Energy is clamped to 0.8..2: 5 reads back 2, shown as 200% with the slider at 2 − 0.7; 0
        // reads back 0.8, shows the tap text and sets the animator speed to 0.5.
        paddles.Energy = 5;
        Assert.Equal(2, paddles.Energy);
        Assert.Equal("200%", game.upgrades.energyText.text);
        Assert.Equal(1.3f, game.upgrades.energySlider.value, 4);
        Assert.False(paddles.tapText.activeSelf);
        paddles.Energy = 0;
        Assert.Equal(0.8f, paddles.Energy);
        Assert.True(paddles.tapText.activeSelf);
        Assert.Equal(0.5f, paddles.movingLinesAnimator.speed, 4);

        // From 1, one second of frames decays to 0.98, 0.02 a second.
        paddles.Energy = 1;
        Wait(1);
        Assert.Equal(0.98f, paddles.Energy, 3);
    }

    [Fact]
    public void AWallSplitsIntoOneSegmentAPaddleAndClampsTheTarget()
    {
        // Three paddles on the 10-long left wall give segments of 10/3; the third is centred at 2
        // × 10/3 + 10/6 = 25/3.
        var left = game.paddles.left;
        game.paddles.AddPaddle("left");
        game.paddles.AddPaddle("left");
        Assert.Equal(10f / 3, left.segmentLength, 4);
        // A new paddle starts in the centre of its own segment.
        Assert.Equal(25f / 3, left.paddles[2].transform.position.y, 3);
        game.paddles.AddPaddle("top");
        Assert.Equal(0, game.paddles.top.paddles[0].transform.position.x, 3);

        // Each target goes to the paddle whose segment holds it, kept 0.3 inside that segment: 0.1
        // becomes 0.3, 9.9 becomes 9.7, 4 stays.
        left.MovePaddle(0.1f, UnityEngine.Vector2.zero);
        left.MovePaddle(9.9f, UnityEngine.Vector2.zero);
        left.MovePaddle(4, UnityEngine.Vector2.zero);
        Wait(2);
        Assert.Equal(0.3f, left.paddles[0].transform.position.y, 3);
        Assert.Equal(4f, left.paddles[1].transform.position.y, 3);
        Assert.Equal(9.7f, left.paddles[2].transform.position.y, 3);

        // Outside every segment falls back to the first.
        left.MovePaddle(15, UnityEngine.Vector2.zero);
        Wait(2);
        // 15 falls back to the first paddle, clamped to its segment's top, 10/3 − 0.3.
        Assert.Equal(10f / 3 - 0.3f, left.paddles[0].transform.position.y, 3);

        // The pinata's start is midway between the top and bottom walls.
        Start(g =>
        {
            // The walls move in beforeLoad, ahead of Engine.Load, so the pinata start comes from
            // them: midway between 5 and −5 is 0.
            g.paddles.topWall.position = new UnityEngine.Vector3(0, 5, 0);
            g.paddles.bottomWall.position = new UnityEngine.Vector3(0, -5, 0);
        });
        Assert.Equal(0, game.pinata.startPosition.y);
    }

    [Fact]
    public void OfflineIncomeGrowsWithTimeAwayAndIsSkippedUnderOne()
    {
        var offline = Find<OfflineIncome>();
        game.idle.lvl_AddOfflineIncome = 3;
        SaveLoad.savedGame.lastOfflineIncomeDateTime = DateTime.Now.AddMinutes(-720);
        // 1.21 × scoresForLevel(2) × 0.5 = 32.67.
        Assert.Equal(33, offline.OfflineIncomeAmount);

        // At the rate 720 minutes gives, ten minutes would pay 1.21 × 54 × 10 / 1440 ≈ 0.45, under
        // one, so the panel stays hidden; a future time is skipped too.
        SaveLoad.savedGame.lastOfflineIncomeDateTime = DateTime.Now.AddMinutes(-10);
        offline.ShowOfflineIncomePanel();
        Assert.False(offline.offlinePanel.activeSelf);
        SaveLoad.savedGame.lastOfflineIncomeDateTime = DateTime.Now.AddMinutes(10);
        offline.ShowOfflineIncomePanel();
        Assert.False(offline.offlinePanel.activeSelf);
    }

    [Fact]
    public void UnreadableSavesKeepTheDefaults()
    {
        // Both save files hold unreadable text; the load warns for each and keeps the defaults,
        // including 100 collectable counts.
        File.WriteAllText(DataFile("savedGames99991.gd"), "<GameState><lastScore>");
        File.WriteAllText(DataFile("savedGameCollection0.gd"), "{ not json");
        Start();
        Assert.Equal(0, game.Score);
        Assert.Equal(1, game.idle.lvl_AddPaddle);
        Assert.Equal(0, game.pinata.collection.DiamondsCount);
        Assert.Equal(100, game.pinata.collection.collectableCounts.Count);
        Assert.Contains("Warning: Saved game could not be read", Output.ToString());
        Assert.Contains("Warning: Saved collection could not be read", Output.ToString());
    }

    /// <summary>
    /// Chinese cultures fold to zh-hant or zh-hans by script or region, and French falls back to
    /// en; the level label is compared upper-cased.
    /// </summary>
    [Theory]
    [InlineData("zh-Hant-TW", "zh-hant", "等級")]
    [InlineData("zh-Hans", "zh-hans", "等级")]
    [InlineData("zh-CN", "zh-hans", "等级")]
    [InlineData("zh-TW", "zh-hant", "等級")]
    [InlineData("fr-FR", "en", "LEVEL")]
    public void TheSystemLanguageFoldsToASupportedOne(string culture, string lang, string level)
    {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        Start();
        Assert.Equal(lang, game.local.lang);
        Assert.Equal(level, game.local.levelString[lang].text.ToUpper());
        Assert.StartsWith(level, TextOf("LevelText").ToUpper());
    }

    [Fact]
    public void TheLastSkinStaysTheLast()
    {
        // The later 4 is ignored: the field and the PlayerPrefs key both keep 3.
        game.skins.LastSkinNum = 3;
        game.skins.LastSkinNum = 4;
        Assert.Equal(3, game.skins.LastSkinNum);
        Assert.Equal(3, UnityEngine.PlayerPrefs.GetInt("lastSkinNum"));
        // Each unlocked skin goes to the first ball or paddle without one; the rest wait.
        game.skins.SetSkins();
        Assert.Equal("Skin0", game.balls.balls[0].rend.sprite.name);
        Assert.Equal("Skin1", game.paddles.paddles[0].rend.sprite.name);
    }
}
