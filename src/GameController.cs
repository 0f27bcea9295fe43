/*
 * Loads both save sets in Awake and seeds best score, score and leveling score from them. It
 * writes the saves back on disable, destroy and focus loss. The Score setter is the hub: a gain
 * feeds ScoreForLeveling and the leveling checks, then it updates the save, the menu texts, the
 * best score and upgrade availability. The first Score assignment, made while loading, is kept out
 * of leveling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Analytics;

public class GameController : MonoBehaviour
{
    public MenuController menu;
    public PinataManager pinata;
    public LevelingController leveling;
    public UpgradesPanel upgrades;
    public PaddleManager paddles;
    public BallManager balls;
    public Camera cam;
    public IdleController idle;
    public AudioController audioc;
    public VibroController vibro;
    public LocalizationManager local;
    public BonusController bonus;
    public RatingController rating;
    public SkinsManager skins;

    private int score;

    private int bestScore;
    private int scoreForLeveling;

    /// <summary>
    /// Stays true until the first Score assignment, so the saved score restored in Awake is not
    /// counted as newly earned.
    /// </summary>
    private bool isInitScore = true;
    private bool isFirstLanuchSaved = false;
    bool isSetLevelSlider = true; // защит от бага одновременного отчстета очков разными мячами

    private int scorePerHit; // очков, начисляемых за сбивание пина базово
    public int scorePerHitBooster = 1; // множитель вызванный бонусом.

    public int Score
    {
        get
        {
            return score;
        }
        set
        {
            // Only gains count; raising the score from 100 to 130 adds 30 to ScoreForLeveling,
            // while a drop adds nothing.
            if (!isInitScore && value > score)
            {
                ScoreForLeveling += value - score;

                // Leveling checks run at most once per 0.1 seconds; gains inside that window still
                // accumulate and are checked on the next gain after it.
                if (isSetLevelSlider)
                {
                    leveling.SetLevelSliderValue();
                    leveling.CheckIfLevelUp(scoreForLeveling);
                    isSetLevelSlider = false;
                    LeanTween.delayedCall(0.1f, () => { isSetLevelSlider = true; });
                }
            }
            score = value;
            SaveLoad.savedGame.lastScore = score;
            menu.SetScoreTextes(score);
            if(BestScore < score)
            {
                BestScore = score;
            }

            upgrades.CheckIfUpgradeButtonsAvaliable();
            isInitScore = false;
        }
    }

    public int ScoreForLeveling
    {
        get { return scoreForLeveling; }
        set
        {
            scoreForLeveling = value;
            SaveLoad.savedGame.scoreForLeveling = scoreForLeveling;
        }
    }


    public int BestScore
    {
        get
        {
            return bestScore;
        }

        set
        {
            bestScore = value;
            SaveLoad.savedGame.bestScore = bestScore;
            menu.SetBestScoreTextes(bestScore);
        }
    }

    public int ScorePerHit
    {
        get { return scorePerHit; }
        set { scorePerHit = value; }
    }
    public bool isResetSaves;

    void Awake()
    {
        Application.targetFrameRate = 60;
        SaveLoad.Load();
        SaveLoadCollection.Load();
        // The flag is kept in PlayerPrefs, so the launch time is saved on the first launch only.
        isFirstLanuchSaved = PlayerPrefs.GetInt("isFirstLanuchSaved") == 1;
        if(!isFirstLanuchSaved)
        { 
            isFirstLanuchSaved = true;
            PlayerPrefs.SetInt("isFirstLanuchSaved", 1);
            SaveLoad.savedGame.firstLaunchDateTime = System.DateTime.Now;
        }
        
        Debug.Log((float)Screen.width / Screen.height);
        if (isResetSaves)
        {
            SaveLoad.ResetSave();
        }
        
        // BestScore is set first so the Score setter compares against the saved best rather than
        // zero.
        BestScore = SaveLoad.savedGame.bestScore;
        Score = SaveLoad.savedGame.lastScore;
        // Restored after Score, which adds nothing here because of isInitScore, so the saved
        // leveling value stays unchanged.
        ScoreForLeveling = SaveLoad.savedGame.scoreForLeveling;
        
    }

    void Start()
    {
        // Logs the current local time in a fixed format; OnDestroy logs a matching "End Time"
        // event.
        MonoSingleton<Flurry>.Instance.LogEvent("Play Time", new Dictionary<string, string> { { "Play Time", System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") } });
    }

    public void IncScore()
    {
        // With ScorePerHit 3 and a booster of 2, each hit adds 6.
        Score += ScorePerHit * scorePerHitBooster;
    }

    public void AddScorePerHit() // начилсяется за сбитый пин
    {
        ScorePerHit++;
    }

    void OnDisable()
    {
        SaveLoad.Save();
        SaveLoadCollection.Save();
    }

    void OnDestroy()
    {
        SaveLoad.Save();
        SaveLoadCollection.Save();
        MonoSingleton<Flurry>.Instance.LogEvent("End Time", new Dictionary<string, string> { { "End Time", System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") } });
    }

    void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            // The app may be killed in the background without OnDisable or OnDestroy, so both
            // saves are written here.
            SaveLoad.Save();
            SaveLoadCollection.Save();
        }
    }
}
