/*
 * Plays the game through its built scene: tests click or tap named objects through Program, set
 * GameController fields directly, or step the engine frame by frame, then check screen texts,
 * upgrade levels and printed lines. The base class gives every test a fresh data folder and a
 * loaded scene, so a test that calls Start again sees only what its own earlier steps saved.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each thing the player does, played through the scene as the host builds it.</summary>
public class GameplayTests : GameTest
{
    /// <summary>
    /// A new game expects zero scores, level 0, one paddle and one ball; the slider maximum 16 is
    /// scoresForLevel(1), and 5 is the paddle upgrade's level-1 price.
    /// </summary>
    [Fact]
    public void StartingANewGameSetsUpTheBoard()
    {
        Assert.Equal("0", TextOf("Score"));
        Assert.Equal("0", TextOf("BestScore"));
        Assert.Equal("Level 0", TextOf("LevelText"));
        Assert.Equal(16, game.leveling.levelSlider.maxValue);
        Assert.Single(game.paddles.left.paddles);
        Assert.Single(game.balls.balls);
        Assert.Equal(1, game.ScorePerHit);
        Assert.Equal("5", game.upgrades.priceTexts[0].text);
        Assert.Equal("LVL\n1", game.upgrades.levelTexts[0].text);
        Assert.Equal(2, game.idle.paddleSlider.maxValue);
        Assert.False(game.idle.rvImage_AddPaddle.activeSelf);
        Assert.Equal("PADDLE", game.local.paddle[0].text);
        Assert.Equal("SELL", TextOf("TextSell"));
        Assert.True(Facebook.Unity.FB.IsInitialized);
        Assert.Contains("GameAnalytics: initialize", Output.ToString());
        Assert.False(Named("SettingsPanel").activeSelf);
        Assert.False(Named("OfflinePanel").activeSelf);
    }

    /// <summary>
    /// Runs 1800 frames with no input, checking each frame that the ball stays within x −3..3 and y
    /// 0..10 and that the paddle moves at least once.
    /// </summary>
    [Fact]
    public void BallsBounceThePaddlesFollowAndPinataHitsScore()
    {
        var paddle = game.paddles.paddles[0].transform;
        var ball = game.balls.balls[0].transform;
        float paddleStart = paddle.position.y;
        bool paddleMoved = false;
        for (int i = 0; i < 60 * 30; i++)
        {
            Engine.Step();
            paddleMoved |= paddle.position.y != paddleStart;
            Assert.InRange(ball.position.x, -3f, 3f);
            Assert.InRange(ball.position.y, 0f, 10f);
        }
        Assert.True(paddleMoved);
        Assert.Contains("sound: ball_hit_paddle", Output.ToString());
        Assert.True(game.Score > 0);
        // Pinata 0 starts with 20 hits and ScorePerHit is 1, so each point is one hit: a score of
        // 7 would leave 13.
        Assert.Equal(20 - game.Score, Pinata(0).Amount);
        // The walls without a paddle keep the ball's alarms: each a point on that wall.
        Assert.NotEmpty(game.paddles.top.alarms);
        Assert.All(game.paddles.top.alarms, alarm => Assert.Equal(10, alarm[0].y, 3));
    }

    [Fact]
    public void TappingThePinataScoresAndBreaksIt()
    {
        Assert.True(Program.Tap("Pinata0"));
        Assert.Equal(1, game.Score);
        // One tap scores 1 and takes one hit off the 20.
        Assert.Equal("19", Pinata(0).amountText.text);

        // A ball breaks it, and a tap in the same frame scores 1 but does not break it again.
        Pinata(0).Amount = 1;
        Pinata(0).HitByBall(Vector2.zero);
        Assert.True(Program.Tap("Pinata0"));
        // The last hits score 1 each, the break pays baseAmount / 3.
        Assert.Equal(1 + 1 + 1 + 20 / 3, game.Score);
        // The broken pinata sits at y 1000, outside the field, and a tap on it then fails.
        Assert.Equal(1000, Pinata(0).transform.position.y);
        Assert.Equal(1, game.skins.PinatasBeforeNextSkin);
        Assert.False(Program.Tap("Pinata0"));
    }

    [Fact]
    public void TappingTheScreenRaisesEnergyThatDecays()
    {
        Assert.True(Program.Click("TapArea"));
        // One tap takes Energy from 1 to 1.1; the slider shows Energy − 0.7, here 0.4.
        Assert.Equal(1.1f, game.paddles.Energy, 2);
        Assert.Equal("110%", game.upgrades.energyText.text);
        Assert.Equal(0.4f, game.upgrades.energySlider.value, 2);
        Assert.True(Named("EnergyParticles").activeSelf);
        // At 0.02 a second, the rate RuleTests checks, ten seconds take 1.1 down to 0.9.
        Wait(10);
        Assert.Equal(0.9f, game.paddles.Energy, 2);
        Wait(1);
        Assert.True(Named("TapHint").activeSelf);
    }

    [Fact]
    public void UpgradesAreBoughtWithScoreAndRefusedWithout()
    {
        // At a score of 0 both the click and a direct AddPaddle call are refused, so the level
        // stays 1.
        Assert.False(Program.Click("UpgradePaddle"));
        game.idle.AddPaddle();
        Assert.Equal(1, game.idle.lvl_AddPaddle);

        game.Score = 1000;
        foreach (var name in new[] { "UpgradePaddle", "UpgradeReaction", "UpgradeBall", "UpgradeSpeed", "UpgradeHitScore", "UpgradeOffline" })
        {
            Assert.True(Program.Click(name));
        }
        // Each purchase costs its level-1 price from RuleTests: 1000 − 80 = 920.
        Assert.Equal(1000 - 5 - 1 - 5 - 1 - 46 - 22, game.Score);
        Assert.Equal(2, game.idle.Amount_Paddles);
        Assert.Single(game.paddles.right.paddles);
        Assert.Equal(2, game.balls.balls.Count);
        Assert.Equal(0.99f, game.paddles.reaction, 4);
        Assert.Equal(3.1f, game.balls.Speed, 4);
        Assert.Equal(2, game.ScorePerHit);
        Assert.Equal(2, game.idle.lvl_AddOfflineIncome);
        Assert.Equal("10", game.upgrades.priceTexts[0].text);
        Wait(0.2f);
        Assert.Equal(3, game.idle.paddleSlider.maxValue);
        Assert.Equal(2, game.idle.paddleSlider.value);
        Assert.Equal(2, SaveLoad.savedGame.paddlesLevel);
    }

    [Fact]
    public void AVideoOfferGrantsItsUpgradeFree()
    {
        // Raising the ball upgrade from level 10 makes it a video offer, which keeps its button
        // interactable at a score of 0.
        game.idle.lvl_AddBall = 10;
        game.Score = 1000;
        game.idle.AddBall();
        Assert.True(game.idle.rvImage_AddBall.activeSelf);
        game.Score = 0;
        Assert.True(game.upgrades.upgradeButtons[2].interactable);

        YumiAdsManager.Instance.CurrentVideoIsReady = false;
        Assert.True(Program.Click("UpgradeBall"));
        Assert.Equal(11, game.idle.lvl_AddBall);

        // With a video ready the stub rewards at once: level 12, no score spent, the offer cleared
        // and placement up_balls printed.
        YumiAdsManager.Instance.CurrentVideoIsReady = true;
        Assert.True(Program.Click("UpgradeBall"));
        Assert.Equal(12, game.idle.lvl_AddBall);
        Assert.Equal(0, game.Score);
        Assert.False(game.idle.isAddBallForRV);
        Assert.Contains("Ad: rewarded video up_balls", Output.ToString());
    }

    [Fact]
    public void LevellingUpShowsTheBonusPaidOnceOrTwice()
    {
        // 17 is one past the strict threshold 16: level 1, ScoreForLeveling 1, slider maximum 54 =
        // scoresForLevel(2), bonus 11, pinata 0 current with 8 hits left.
        game.Score = 17;
        Assert.Equal(1, game.leveling.Level);
        Assert.Equal("Level 1", TextOf("LevelText"));
        Assert.Equal(1, game.ScoreForLeveling);
        Assert.Equal(54, game.leveling.levelSlider.maxValue);
        Assert.Equal("11", game.leveling.levelUpBonusAmount.text);
        Assert.Same(game.pinata.pinatas[0], game.pinata.currentPinata);
        Assert.Equal(8, Pinata(0).Amount);
        Assert.True(Program.Click("LevelUpCollect"));
        Assert.Equal(17 + 11, game.Score);
        Assert.False(Named("LevelUpPanel").activeSelf);

        Wait(0.2f);
        // 28 + 60 = 88 passes 54, so level 2 brings pinata 1; doubling the bonus adds 2 × 14, for
        // 116.
        game.Score += 60;
        Assert.Equal(2, game.leveling.Level);
        Assert.Same(game.pinata.pinatas[1], game.pinata.currentPinata);
        Assert.True(Program.Click("LevelUpCollectX2"));
        Assert.Equal(17 + 11 + 60 + 2 * 14, game.Score);
        Assert.False(Named("LevelUpPanel").activeSelf);
        // RuleTests shows interstitials only after level 5.
        Assert.DoesNotContain("Ad: interstitial", Output.ToString());
    }

    [Fact]
    public void OfflineIncomeIsPaidOnceOrTwice()
    {
        // Saves a score of 10 and a last-income time a day back, then restarts so the load reads
        // them; the panel is expected between 0.5 and 1.1 seconds.
        SaveLoad.savedGame.lastScore = 10;
        SaveLoad.savedGame.lastOfflineIncomeDateTime = DateTime.Now.AddDays(-1);
        SaveLoad.Save();
        Start();
        Wait(0.5f);
        Assert.False(Named("OfflinePanel").activeSelf);
        Wait(0.6f);
        // A day away at level 0 and offline level 1: 1.07 × scoresForLevel(2) = 57.78.
        Assert.Equal("58", Find<OfflineIncome>().offlineIncomeText.text);
        Assert.True(Program.Click("OfflineCollect"));
        // 10 + 58 = 68 passes 16 but not 54, hence level 1.
        Assert.Equal(10 + 58, game.Score);
        Assert.Contains("Ad: interstitial", Output.ToString());
        Assert.Equal(1, game.leveling.Level);

        // On regaining focus after another day, now at level 1: 1.07 × scoresForLevel(3) = 136.96.
        SaveLoad.savedGame.lastOfflineIncomeDateTime = DateTime.Now.AddDays(-1);
        // Regaining focus reopens the panel; doubling pays 2 × 137 = 274, for 342.
        Engine.Focus(true);
        Assert.True(Program.Click("OfflineCollectX2"));
        Assert.Equal(10 + 58 + 2 * 137, game.Score);
        Assert.False(Named("OfflinePanel").activeSelf);
    }

    [Fact]
    public void CollectablesAreFoundAndSoldForDiamonds()
    {
        Pinata(0).collectable = 2;
        BreakPinata(Pinata(0));
        Assert.True(Named("NewCollectablePanel").activeSelf);
        Assert.Equal("Collectable2", game.pinata.collection.newCollectionImage.sprite.name);
        Assert.True(Named("CollectionRedRing").activeSelf);

        // Index 1 is refused and index 3 sells, paying 5 diamonds; with the count back to 0 that
        // button is refused again.
        Assert.True(Program.Click("CollectionOpen"));
        Assert.False(Named("CollectionRedRing").activeSelf);
        Assert.False(Program.Click("ButtonSell", 1));
        Assert.True(Program.Click("ButtonSell", 3));
        Assert.True(Program.Click("DiamondsCollect"));
        Assert.Equal(5, game.pinata.collection.DiamondsCount);
        Assert.Equal("x5", TextOf("Diamonds"));
        Assert.Equal(0, game.pinata.collection.collectableCounts[2]);
        Assert.False(Program.Click("ButtonSell", 3));

        // A second collectable is added and the panel refreshed; the doubled collect pays 10, for
        // 15, and lights BGRedRing.
        game.pinata.collection.GetCollectable(2);
        game.pinata.collection.UpdateCollectionPanel();
        Assert.True(Program.Click("ButtonSell", 3));
        Assert.True(Program.Click("DiamondsCollectX2"));
        Assert.Equal(15, game.pinata.collection.DiamondsCount);
        Assert.False(Named("DiamondsPanel").activeSelf);
        Assert.True(Named("BGRedRing").activeSelf);
    }

    /// <summary>
    /// Show prints each image as path, the word image and its sprite; a skin without a sprite
    /// prints its position, and no video badge shows as no offer is open.
    /// </summary>
    [Fact]
    public void TheScreenListsImagesShownMarkersAndSkinsWhereTheirBodiesAre()
    {
        Pinata(0).collectable = 2;
        BreakPinata(Pinata(0));
        Wait(0.5f);
        Program.Show();
        var screen = Output.ToString();
        Assert.Contains("NewCollectablePanel/Image: image Collectable2", screen);
        Assert.Contains("CollectionOpen/CollectionRedRing: image CollectionRedRing", screen);
        Assert.DoesNotContain("VideoBadge", screen);
        Assert.Contains("Ball(Clone)/Skin: no sprite at " + (Vector2)game.balls.balls[0].transform.position, screen);
    }

    [Fact]
    public void EverySecondBrokenPinataUnlocksTheNextSkin()
    {
        BreakPinata(Pinata(0));
        Assert.Equal(-1, game.skins.LastSkinNum);
        Assert.Equal(1, game.skins.skinsSlider.value);

        // A level-up brings the pinata back for a second break.
        Wait(0.2f);
        game.Score = 100;
        BreakPinata(Pinata(0));
        // The second break unlocks skin 0, stored in PlayerPrefs, and the countdown returns to 2;
        // the skin sits on the ball's own renderer while ball and paddle bodies keep their
        // sprites.
        Assert.Equal(0, game.skins.LastSkinNum);
        Assert.Equal(0, PlayerPrefs.GetInt("lastSkinNum"));
        Assert.Equal(2, game.skins.PinatasBeforeNextSkin);
        Assert.Equal("Skin0", game.balls.balls[0].rend.sprite.name);
        Assert.Equal("Ball", game.balls.balls[0].GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Paddle", game.paddles.paddles[0].GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(game.balls.balls[0].hasSkin);
        Assert.True(game.skins.nextPaddleImage.gameObject.activeSelf);
        Assert.Equal("Skin1", game.skins.nextPaddleImage.sprite.name);
    }

    [Fact]
    public void PanelsOpenAndClose()
    {
        Assert.True(Program.Click("SettingsOpen"));
        Assert.True(Named("SettingsPanel").activeSelf);
        Assert.True(Program.Click("SettingsClose"));
        Assert.False(Named("SettingsPanel").activeSelf);

        Assert.True(Program.Click("CollectionOpen"));
        Assert.True(Named("CollectionPanel").activeSelf);
        Assert.True(Program.Click("CollectionClose"));
        Assert.False(Named("CollectionPanel").activeSelf);
        // A button in a closed panel can't be clicked.
        Assert.False(Program.Click("CollectionClose"));
    }

    [Fact]
    public void QuittingSavesAndTheNextStartRestoresTheGame()
    {
        // Four upgrades spend from 500, so the score left is below 500 while the best score stays
        // 500.
        game.Score = 500;
        game.idle.AddPaddle();
        game.idle.AddBall();
        game.idle.AddBallsSpeed();
        game.idle.AddScorePerHit();
        game.pinata.collection.DiamondsCount = 7;
        int score = game.Score;
        var firstLaunch = SaveLoad.savedGame.firstLaunchDateTime;
        Engine.Quit();
        Start();
        Assert.Equal(firstLaunch, SaveLoad.savedGame.firstLaunchDateTime);
        Assert.Equal(score, game.Score);
        Assert.Equal(score.ToString(), TextOf("Score"));
        Assert.Equal("500", TextOf("BestScore"));
        Assert.Equal(2, game.idle.Amount_Paddles);
        Assert.Equal(2, game.balls.balls.Count);
        Assert.Equal(3.1f, game.balls.Speed, 4);
        Assert.Equal(2, game.ScorePerHit);
        Assert.Equal(3, game.idle.paddleSlider.maxValue);
        Assert.Equal(7, game.pinata.collection.DiamondsCount);

        // Losing focus saves the game and the collection, for an app killed in the background.
        game.Score = 20;
        game.pinata.collection.DiamondsCount = 9;
        // Engine.Clear without Quit: only the save made on losing focus can carry 20 and the 9
        // diamonds.
        Engine.Focus(false);
        Engine.Clear();
        Start();
        Assert.Equal(20, game.Score);
        Assert.Equal(9, game.pinata.collection.DiamondsCount);
    }

    [Fact]
    public void ResettingSavesStartsOver()
    {
        game.Score = 500;
        game.idle.AddPaddle();
        BreakPinata(Pinata(0));
        Engine.Quit();
        // isResetSaves is set before Engine.Load, so the load starts from defaults despite the
        // earlier paddle and break.
        Start(g => g.isResetSaves = true);
        Assert.Equal(0, game.Score);
        Assert.Equal(0, game.BestScore);
        Assert.Equal(1, game.idle.Amount_Paddles);
        Assert.Equal(2, game.skins.PinatasBeforeNextSkin);

        SaveLoadCollection.savedGame.diamondsCount = 5;
        SaveLoadCollection.ResetSave();
        Assert.Equal(0, SaveLoadCollection.savedGame.diamondsCount);
    }

    [Fact]
    public void ThePoolHandsOutAndTakesBackObjects()
    {
        var pool = Find<PoolManager>();
        // The pool was filled with 15 inactive copies; the 16th taken is a new, active one.
        var first = pool.GetFromPool();
        Assert.False(first.activeSelf);
        for (int i = 1; i < 15; i++)
        {
            pool.GetFromPool();
        }
        var extra = pool.GetFromPool();
        Assert.True(extra.activeSelf);
        Assert.Same(pool.transform, extra.transform.parent);

        first.transform.position = new Vector3(1, 2, 0);
        first.SetActive(true);
        // ReturnToPool deactivates the object and puts it back at the origin, and the next
        // GetFromPool hands out that same one.
        pool.ReturnToPool(first);
        Assert.False(first.activeSelf);
        Assert.Equal(Vector3.zero, first.transform.position);
        Assert.Same(first, pool.GetFromPool());
    }
}
