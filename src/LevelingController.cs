/*
 * Tracks the player's level from the game's leveling score. Thresholds grow as 2 × (level + 1)³, a
 * slider shows progress toward the next one, and crossing it raises the level, subtracts the
 * threshold and opens a bonus panel. The bonus is either collected plainly, possibly followed by
 * an interstitial, or doubled through a rewarded video whose callback pays twice the amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelingController : MonoBehaviour
{
    public GameController game;

    public Text levelText;
    public Slider levelSlider;
    public Button doubleIncomeButton;

    [Space]
    public GameObject levelUpBonusPanel;
    public Text levelUpBonusAmount;

    public GameObject offlineIncomeParticles;

    private int level;
    /// <summary>
    /// The setter updates the localized label and the saved-game field, but does not call
    /// SaveLoad.Save.
    /// </summary>
    public int Level
    {
        get
        {
            return level;
        }
        set
        {
            level = value;

            levelText.text = game.local.levelString[game.local.lang].text + " " + level.ToString();

            SaveLoad.savedGame.level = level;
        }
    }

    void Start()
    {
        Level = SaveLoad.savedGame.level;

        InitLevel();

        levelUpBonusPanel.SetActive(false);
    }
    /// <summary>
    /// The maximum is the threshold for the next level: scoresForLevel(1) = 16 at level 0,
    /// scoresForLevel(3) = 128 at level 2.
    /// </summary>
    void InitLevel()
    {
            if (Level==0)
            {
                levelSlider.minValue = 0;
                levelSlider.maxValue = scoresForLevel(1);
            }
            else
            {
                levelSlider.minValue = 0;
                levelSlider.maxValue = scoresForLevel(Level + 1);
            }

            levelSlider.value = game.ScoreForLeveling;
    }

    /// <summary>
    /// Raises one level per call and subtracts the new level's threshold, which is the one just
    /// exceeded. At level 1 with score 60 (&gt; 54), the level becomes 2, 6 remains, and half the
    /// threshold, 27, goes to the pinata.
    /// </summary>
    public void LevelUp()
    {
        Level++;
        // Each of these checks is met once, since the level rises by one at a time.
        if (Level == 20) game.rating.AskRating();

        if(Level == 5)
        {
            FacebookInit.Level5Event();
            Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("Reach level 5");
        }

        game.ScoreForLeveling -= scoresForLevel(Level);
        game.pinata.Appear((scoresForLevel(Level)) / 2);

        SetNextLevel();
        SetLevelSliderValue();

        game.balls.cameraShakeAnimator.SetTrigger("Shake");
        game.audioc.PlaySound("level_up");

        ShowLevelUpBonusPanel();
    }

    /// <summary>
    /// Strictly greater: a score equal to the threshold does not level up.
    /// </summary>
    public void CheckIfLevelUp(int score)
    {
        if (Level ==0)
        {
            if (score > scoresForLevel(1))
            {
                LevelUp();
            }
        } else if (score > scoresForLevel(Level+1))
        {
            LevelUp();
        }
    }

        void SetNextLevel()
        {
            if (Level==0)
            {
                levelSlider.minValue = 0;
                levelSlider.maxValue = scoresForLevel(1);
            }
            else
            {
                levelSlider.minValue = 0;
                levelSlider.maxValue = scoresForLevel(Level + 1);
            }
        }

    public void SetLevelSliderValue()
    {

        float initialValue = levelSlider.value;
        LeanTween.cancel(gameObject);
        LeanTween.value(initialValue, game.ScoreForLeveling, 0.2f)
             .setOnUpdate((float val) => { levelSlider.value = val; })
             .setEaseOutQuad();
    }

    /// <summary>
    /// 2 × (lvl + 1)³: 16 for level 1, 54 for level 2, 128 for level 3.
    /// </summary>
    public int scoresForLevel(int lvl)
    {
        return 2 * (int)Mathf.Pow(lvl + 1, 3);
    }

    public int LevelUpBonus
    {
        get
        {
            // Level² + 10: 14 at level 2, 110 at level 10. The doubled reward pays twice this.
            return Mathf.RoundToInt(Mathf.Pow(Level, 2) + 10);
        }
    }

    void ShowLevelUpBonusPanel()
    {


        // The double button is usable only if a video is ready when the panel opens.
        doubleIncomeButton.interactable = YumiAdsManager.Instance.CurrentVideoIsReady;

        game.bonus.HideRandomBonusButton();
        levelUpBonusPanel.SetActive(true);
        offlineIncomeParticles.SetActive(false);
        levelUpBonusAmount.text = game.upgrades.FormatToK(LevelUpBonus);
        Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("AdShow_002");
    }

    void HideLevelUpBonusPanel()
    {
        levelUpBonusPanel.SetActive(false);
    }

    public void CollectLevelUpBonus()
    {
        game.Score += LevelUpBonus;
        HideLevelUpBonusPanel();
        offlineIncomeParticles.SetActive(true);
        // Interstitial only past level 5, and only when the saved no-ads value is not 1.
        if (SaveLoad.savedGame.isNoAds != 1 && Level > 5){
            GameObject.FindObjectOfType<YumiMediationSDK_PongIdle>().ShowInterstitial();
        }

    }

    public void CollectDoubleLevelUpBonus()
    {
        // Pays nothing itself; CollectDoubleLevelUpBonusCallback pays the doubled amount.
        GameObject.FindObjectOfType<YumiMediationSDK_PongIdle>().ShowRewardedVideo("bonus_level_up");
        Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("AdClick_002");
    }

    public void CollectDoubleLevelUpBonusCallback()
    {
        game.bonus.HideRandomBonusButton();
        game.Score += LevelUpBonus*2;
        HideLevelUpBonusPanel();
        offlineIncomeParticles.SetActive(true);
    }
}
