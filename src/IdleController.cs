/*
 * Sells six upgrades for score: paddles, paddle reaction, balls, ball speed, score per hit and
 * offline income. A purchase checks and deducts the price, raises that upgrade's level, writes it
 * to the saved game, saves, applies the effect through the paddle, ball or game objects, and
 * refreshes the upgrade text. Paddles, balls and score per hit gain a unit only at milestone
 * levels, tracked by current/next pairs that also bound the progress sliders. At some levels an
 * upgrade is switched to be bought by rewarded video, and a new switch is made only while fewer
 * than two are set. Start restores every level from the save before it sets the sliders.
 */
using Analytics;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class IdleController : MonoBehaviour
{
    public GameController game;
    public PaddleManager paddles;
    public BallManager balls;

    public Slider paddleSlider;
    public Slider ballSlider;
    public Slider hitSlider;

    public GameObject ps_AddPaddle;
    public GameObject ps_AddPaddleReaction;
    public GameObject ps_AddBall;
    public GameObject ps_AddBallSpeed;
    public GameObject ps_AddScorePerHit;
    public GameObject ps_AddOfflineIncome;

    public GameObject rvImage_AddPaddle;
    public GameObject rvImage_AddPaddleReaction;
    public GameObject rvImage_AddBall;
    public GameObject rvImage_AddBallSpeed;
    public GameObject rvImage_AddScorePerHit;
    public GameObject rvImage_AddOfflineIncome;

    private int base_AddPaddle = 3;
    private int base_AddPaddleReaction = 6;
    private int base_AddBall = 3;
    private int base_AddBallSpeed = 12;
    private int base_AddScorePerHit = 15;
    private int base_AddOfflineIncome = 20;

    /// <summary>
    /// Growth factor per level; each price rises roughly by this ratio for every level bought.
    /// </summary>
    private float coeff_AddPaddle = 1.9f;       //1.9f
    private float coeff_AddPaddlesReaction = 1.3f; //1.3f
    private float coeff_AddBall = 1.7f;     //1.7f
    private float coeff_AddBallsSpeed = 1.2f;   //1.2f
    private float coeff_AddScorePerHit = 2.4f;  //2.4f
    private float coeff_AddOfflineIncome = 2.2f;  //2.2f
    /// <summary>
    /// Each upgrade's level, starting at 1 and raised by one per purchase; Start overwrites them
    /// from the saved game, and every price below is derived from them.
    /// </summary>
    public int lvl_AddPaddle = 1;
    public int lvl_AddPaddlesReaction = 1;
    public int lvl_AddBall = 1;
    public int lvl_AddBallsSpeed = 1;
    public int lvl_AddScorePerHit = 1;
    public int lvl_AddOfflineIncome = 1;
    /// <summary>
    /// Rounded base × coeff^level, minus one: level 1 costs round(3 × 1.9) − 1 = 5, level 2 costs
    /// round(10.83) − 1 = 10.
    /// </summary>
    public int Price_AddPaddle
    {
        get
        {
            return (Mathf.RoundToInt(
                        base_AddPaddle
                        * Mathf.Pow(coeff_AddPaddle, lvl_AddPaddle))
                   )-1;
        }
    }
    /// <summary>
    /// Only coeff^level, rounded: level 1 costs round(1.3) = 1, level 5 costs round(3.71) = 4.
    /// </summary>
    public int Price_AddPaddlesReaction
    {
        get
        {
            return Mathf.RoundToInt(Mathf.Pow(coeff_AddPaddlesReaction, lvl_AddPaddlesReaction));
        }
    }
    /// <summary>
    /// Rounded base × coeff^level: level 1 costs round(3 × 1.7) = 5, level 2 costs round(8.67) = 9.
    /// </summary>
    public int Price_AddBall
    {
        get { return(Mathf.RoundToInt(
                        base_AddBall
                        * Mathf.Pow(coeff_AddBall, lvl_AddBall))
                    );
        }
    }
    /// <summary>
    /// Only coeff^level, rounded: level 1 costs round(1.2) = 1, level 10 costs round(6.19) = 6.
    /// </summary>
    public int Price_AddBallsSpeed
    {
        get
        {        
            return Mathf.RoundToInt(Mathf.Pow(coeff_AddBallsSpeed, lvl_AddBallsSpeed));
        }
    }
    /// <summary>
    /// Rounded base × coeff^level plus ten: level 1 costs 36 + 10 = 46, level 2 costs round(86.4) +
    /// 10 = 96.
    /// </summary>
    public int Price_AddScorePerHit
    {
        get
        {
            return (Mathf.RoundToInt(
                        base_AddScorePerHit
                        * Mathf.Pow(coeff_AddScorePerHit, lvl_AddScorePerHit))
                    )+10;
        }
    }
    /// <summary>
    /// Rounded coeff^level plus the base of 20: level 1 costs 2 + 20 = 22, level 2 costs
    /// round(4.84) + 20 = 25.
    /// </summary>
    public int Price_AddOfflineIncome
    {
        get
        {
            return (Mathf.RoundToInt(
                        Mathf.Pow(coeff_AddOfflineIncome, lvl_AddOfflineIncome)
                       )+base_AddOfflineIncome);
        }
    }
    /// <summary>
    /// Total paddles across the four sides. AddPaddle reads it for its milestone step before the
    /// new paddle is added.
    /// </summary>
    public int Amount_Paddles
    {
        get
        {
            return paddles.left.paddles.Count +
                paddles.right.paddles.Count +
                paddles.top.paddles.Count +
                paddles.bottom.paddles.Count;
        }
    }
    public float Amount_PaddlesReaction
    {
        get
        {
            return paddles.reaction;
        }
    }
    public int Amount_Balls
    {
        get
        {
            return balls.balls.Count;
        }
    }
    public float Amount_BallsSpeed
    {
        get
        {
            return balls.Speed;
        }
    }
    public int Amount_ScorePerHit
    {
        get
        {
            return game.ScorePerHit;
        }
    }
    /// <summary>
    /// Reports the level itself, not a count of anything.
    /// </summary>
    public int Amount_OfflineIncome
    {
        get
        {
            return lvl_AddOfflineIncome;
        }
    }
    /// <summary>
    /// Counts purchases since this component was created. The field is private and nothing here
    /// restores it from the save, so it starts at zero on each run.
    /// </summary>
    private int sumOfLevels = 0;
    public int SumOfLevels
    {
        get { return sumOfLevels; }
        // The two analytics events fire only when the count becomes exactly 10, so once per run
        // while it rises by ones.
        set
        {
            sumOfLevels = value;
            if (sumOfLevels == 10)
            {
                FacebookInit.AbilityLevelUpTo10Event();

                Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("Level up for 10 times");
            }
        }
    }


    /// <summary>
    /// Milestone bounds. A paddle, ball or score-per-hit step is granted when the level reaches
    /// next_, and current_ then takes next_'s old value. Both also serve as the slider's min and
    /// max and are saved with the level.
    /// </summary>
    int next_PaddleLvlForAdd = 2;
    int next_BallLvlForAdd = 2;
    int next_ScorePerHitLvlForAdd = 2;
    int current_PaddleLvlForAdd = 1;
    int current_BallLvlForAdd = 1;
    int current_ScorePerHitLvlForAdd = 1;

    /// <summary>
    /// isFree skips the price check and the deduction; the level, save and effects are the same as
    /// for a paid purchase.
    /// </summary>
    public void AddPaddle(bool isFree = false)
    {
        // Returns without any change when the price exceeds the score; a price equal to the score
        // is accepted.
        if (!isFree && Price_AddPaddle > game.Score) return;
        SumOfLevels++;
        // Turning the effect object off and then on re-enables it, so the effect starts again even
        // if it was still active.
        ps_AddPaddle.SetActive(false);
        ps_AddPaddle.SetActive(true);


        // Deducted before the level rises, so the price charged is the one just checked.
        if (!isFree) game.Score -= Price_AddPaddle;


        lvl_AddPaddle++;
        SaveLoad.savedGame.paddlesLevel = lvl_AddPaddle;

        // Switches this upgrade to rewarded video at levels 11, 16, 21 and onward, but only while
        // fewer than two upgrades are switched. The count still includes this upgrade's own flag,
        // which only the call below updates. Any other level clears the flag.
        if (lvl_AddPaddle > 6 && (lvl_AddPaddle - 1) % 5 == 0 && UpgradesForRVCount() < 2)
        {
            MakeAddPaddleRV(true);
        }
        else
        {
            MakeAddPaddleRV(false);
        }


        // Milestone reached. The step is the paddle count before the new paddle, capped at 5. With
        // 2 paddles and next at 2, current becomes 2 and next becomes 4; once five or more paddles
        // exist, every step is 5 levels.
        if (lvl_AddPaddle >= next_PaddleLvlForAdd)
        {
            // The slider range after a milestone therefore runs from the level just reached to the
            // next milestone.
            current_PaddleLvlForAdd = next_PaddleLvlForAdd;
            next_PaddleLvlForAdd += Mathf.Min(5, Amount_Paddles);

            paddles.AddPaddle();

            SaveLoad.savedGame.amount_Paddles = Amount_Paddles;
            SaveLoad.savedGame.next_PaddleLvlForAdd = next_PaddleLvlForAdd;
            SaveLoad.savedGame.current_PaddleLvlForAdd = current_PaddleLvlForAdd;

            LeanTween.cancel(paddleSlider.gameObject);
            // Animates the slider from the old level to the new one over 0.15 s. Only when the
            // animation finishes do the bounds move to the new milestone range, so the fill first
            // reaches the old maximum.
            LeanTween.value(lvl_AddPaddle - 1, lvl_AddPaddle, 0.15f)
                     .setOnUpdate((float val) => { paddleSlider.value = val; })
                     .setEaseOutQuad()
                     .setOnComplete(() =>
                     {
                         paddleSlider.minValue = current_PaddleLvlForAdd;
                         paddleSlider.maxValue = next_PaddleLvlForAdd;
                         paddleSlider.value = lvl_AddPaddle;
                     });
        }
        else
        {
            // No milestone: the slider only animates toward the new level within its current
            // bounds.
            LeanTween.cancel(paddleSlider.gameObject);
            LeanTween.value(lvl_AddPaddle - 1, lvl_AddPaddle, 0.15f)
                     .setOnUpdate((float val) => { paddleSlider.value = val; })
                     .setEaseOutQuad();
        }
        // Saves after the milestone fields are written, so they persist together with the level.
        SaveLoad.Save();
        game.upgrades.Update_AddPaddleText();
        game.audioc.PlaySound("ability_lvl_up");
    }
    /// <summary>
    /// Same flow as AddPaddle but without milestones: every purchase calls paddles.AddReaction
    /// once.
    /// </summary>
    public void AddPaddlesReaction(bool isFree = false)
    {
        if (!isFree && Price_AddPaddlesReaction > game.Score) return;

        ps_AddPaddleReaction.SetActive(false);
        ps_AddPaddleReaction.SetActive(true);

        SumOfLevels++;
        if (!isFree) game.Score -= Price_AddPaddlesReaction;

        lvl_AddPaddlesReaction++;

        SaveLoad.savedGame.reactionLevel = lvl_AddPaddlesReaction;
        // Video switch at levels 10, 15, 20 and onward (level divisible by 5), under the same
        // limit of two switched upgrades.
        if (lvl_AddPaddlesReaction > 6 && lvl_AddPaddlesReaction % 5 == 0 && UpgradesForRVCount() < 2)
        {
            MakeAddReactionRV(true);
        }
        else
        {
            MakeAddReactionRV(false);
        }
        SaveLoad.Save();

        paddles.AddReaction();

        game.upgrades.Update_AddPaddlesReactionText();
        game.audioc.PlaySound("ability_lvl_up");
    }
    /// <summary>
    /// Mirrors AddPaddle. A ball is added when the level reaches next_BallLvlForAdd, and the step
    /// is the ball count before adding, capped at 5.
    /// </summary>
    public void AddBall(bool isFree = false)
    {
        if (!isFree && Price_AddBall > game.Score) return;

        ps_AddBall.SetActive(false);
        ps_AddBall.SetActive(true);

        SumOfLevels++;
        if (!isFree) game.Score -= Price_AddBall;


        lvl_AddBall++;

        SaveLoad.savedGame.ballsLevel = lvl_AddBall;

        if (lvl_AddBall > 6 && (lvl_AddBall - 1) % 5 == 0 && UpgradesForRVCount() < 2)
        {
            MakeAddBallRV(true);
        }
        else
        {
            MakeAddBallRV(false);

        }


        if (lvl_AddBall >= next_BallLvlForAdd)
        {
            current_BallLvlForAdd = next_BallLvlForAdd;
            next_BallLvlForAdd += Mathf.Min(5, Amount_Balls);

            balls.AddBall();

            SaveLoad.savedGame.amount_Balls = Amount_Balls;
            SaveLoad.savedGame.next_BallLvlForAdd = next_BallLvlForAdd;
            SaveLoad.savedGame.current_BallLvlForAdd = current_BallLvlForAdd;

            LeanTween.cancel(ballSlider.gameObject);
            LeanTween.value(lvl_AddBall - 1, lvl_AddBall, 0.15f)
                     .setOnUpdate((float val) => { ballSlider.value = val; })
                     .setEaseOutQuad()
                     .setOnComplete(() =>
                     {
                         ballSlider.minValue = current_BallLvlForAdd;
                         ballSlider.maxValue = next_BallLvlForAdd;
                         ballSlider.value = lvl_AddBall;
                     });
        }
        else
        {
            LeanTween.cancel(ballSlider.gameObject);
            LeanTween.value(lvl_AddBall - 1, lvl_AddBall, 0.15f)
                     .setOnUpdate((float val) => { ballSlider.value = val; })
                     .setEaseOutQuad();
        }
        SaveLoad.Save();
        game.upgrades.Update_AddBallText();
        game.audioc.PlaySound("ability_lvl_up");
    }
    /// <summary>
    /// Like AddPaddlesReaction: each purchase calls balls.AddSpeed once.
    /// </summary>
    public void AddBallsSpeed(bool isFree = false)
    {
        Debug.Log("Handle AddBallsSpeed  0000");
        if (!isFree && Price_AddBallsSpeed > game.Score) return;
        Debug.Log("Handle AddBallsSpeed  1111");


        ps_AddBallSpeed.SetActive(false);
        ps_AddBallSpeed.SetActive(true);

        Debug.Log("Handle AddBallsSpeed  222");
        SumOfLevels++;
        if (!isFree) game.Score -= Price_AddBallsSpeed;


        lvl_AddBallsSpeed++;
        Debug.Log("Handle AddBallsSpeed  3333 ：" + lvl_AddBallsSpeed);
        SaveLoad.savedGame.speedLevel = lvl_AddBallsSpeed;

        // True at levels 10, 15, 20 and onward, while fewer than two upgrades are switched.
        bool isRV = lvl_AddBallsSpeed > 6 && lvl_AddBallsSpeed % 5 == 0 && UpgradesForRVCount() < 2;
        MakeAddSpeedRV(isRV);
        SaveLoad.Save();
        Debug.Log("Handle AddBallsSpeed  5555 ：" + lvl_AddBallsSpeed);
        balls.AddSpeed();

        Debug.Log("Handle AddBallsSpeed  4444 ：" + lvl_AddBallsSpeed);

        game.upgrades.Update_AddBallsSpeedText();
        game.audioc.PlaySound("ability_lvl_up");

    }
    /// <summary>
    /// Milestones as in AddPaddle, but the step is the current score per hit capped at 5, and
    /// game.AddScorePerHit is called. With score per hit 1 and next at 2, next becomes 3.
    /// </summary>
    public void AddScorePerHit(bool isFree = false)
    {
        if (!isFree && Price_AddScorePerHit > game.Score) return;

        ps_AddScorePerHit.SetActive(false);
        ps_AddScorePerHit.SetActive(true);

        SumOfLevels++;
        if (!isFree) game.Score -= Price_AddScorePerHit;


        lvl_AddScorePerHit++;


        SaveLoad.savedGame.scorePerHitLevel = lvl_AddScorePerHit;

        bool isRV = lvl_AddScorePerHit > 6 && (lvl_AddScorePerHit - 1) % 5 == 0 && UpgradesForRVCount() < 2;
        MakeAddHitScoreRV(isRV);

        if (lvl_AddScorePerHit >= next_ScorePerHitLvlForAdd)
        {
            current_ScorePerHitLvlForAdd = next_ScorePerHitLvlForAdd;
            next_ScorePerHitLvlForAdd += Mathf.Min(5, Amount_ScorePerHit);

            game.AddScorePerHit();

            // LoadScorePerHit replays game.AddScorePerHit as many times as this stored value.
            SaveLoad.savedGame.amount_ScorePerHit = Amount_ScorePerHit;
            SaveLoad.savedGame.next_ScorePerHitLvlForAdd = next_ScorePerHitLvlForAdd;
            SaveLoad.savedGame.current_ScorePerHitLvlForAdd = current_ScorePerHitLvlForAdd;

            LeanTween.cancel(hitSlider.gameObject);
            LeanTween.value(lvl_AddScorePerHit - 1, lvl_AddScorePerHit, 0.15f)
                     .setOnUpdate((float val) => { hitSlider.value = val; })
                     .setEaseOutQuad()
                     .setOnComplete(() =>
                     {
                         hitSlider.minValue = current_ScorePerHitLvlForAdd;
                         hitSlider.maxValue = next_ScorePerHitLvlForAdd;
                         hitSlider.value = lvl_AddScorePerHit;
                     });
        }
        else
        {
            LeanTween.cancel(hitSlider.gameObject);
            LeanTween.value(lvl_AddScorePerHit - 1, lvl_AddScorePerHit, 0.15f)
                     .setOnUpdate((float val) => { hitSlider.value = val; })
                     .setEaseOutQuad();
        }
        SaveLoad.Save();
        game.upgrades.Update_AddScorePerHitText();
        game.audioc.PlaySound("ability_lvl_up");
    }
    /// <summary>
    /// Touches no effect object: the level itself is the offline amount that Amount_OfflineIncome
    /// reports. The save is written before the video flag is recomputed.
    /// </summary>
    public void AddOfflineIncome(bool isFree = false)
    {
        if (!isFree && Price_AddOfflineIncome > game.Score) return;

        ps_AddOfflineIncome.SetActive(false);
        ps_AddOfflineIncome.SetActive(true);

        SumOfLevels++;
        if (!isFree) game.Score -= Price_AddOfflineIncome;


        lvl_AddOfflineIncome++;

        SaveLoad.savedGame.offlineLevel = lvl_AddOfflineIncome;
        SaveLoad.Save();

        bool isRV = lvl_AddOfflineIncome > 6 && (lvl_AddOfflineIncome - 1) % 5 == 0 && UpgradesForRVCount() < 2;
        MakeAddOfflineIncomeRV(isRV);

        game.upgrades.Update_AddOfflineIncomeText();
        game.audioc.PlaySound("ability_lvl_up");
    }

    /// <summary>
    /// Restores the milestone bounds and the level, then rebuilds the paddles by calling AddPaddle
    /// once per saved count.
    /// </summary>
    public void LoadPaddle()
    {
        next_PaddleLvlForAdd = SaveLoad.savedGame.next_PaddleLvlForAdd;
        current_PaddleLvlForAdd = SaveLoad.savedGame.current_PaddleLvlForAdd;

        lvl_AddPaddle = SaveLoad.savedGame.paddlesLevel;
        for (int i = 0; i < SaveLoad.savedGame.amount_Paddles; i++)
        {
            paddles.AddPaddle();
        }


        game.upgrades.Update_AddPaddleText();
    }
    /// <summary>
    /// Reaction is not stored as a value; it is rebuilt by calling AddReaction once for each saved
    /// level.
    /// </summary>
    public void LoadReaction()
    {
        lvl_AddPaddlesReaction = SaveLoad.savedGame.reactionLevel;
        for (int i = 0; i < lvl_AddPaddlesReaction; i++)
        {
            paddles.AddReaction();
        }

        game.upgrades.Update_AddPaddlesReactionText();
    }

    /// <summary>
    /// Same as LoadPaddle, for balls.
    /// </summary>
    public void LoadBalls()
    {
        next_BallLvlForAdd = SaveLoad.savedGame.next_BallLvlForAdd;
        current_BallLvlForAdd = SaveLoad.savedGame.current_BallLvlForAdd;

        lvl_AddBall = SaveLoad.savedGame.ballsLevel;
        for (int i = 0; i < SaveLoad.savedGame.amount_Balls; i++)
        {
            balls.AddBall();
        }


        game.upgrades.Update_AddBallText();
    }
    /// <summary>
    /// Speed is rebuilt by calling AddSpeed once for each saved level.
    /// </summary>
    public void LoadSpeed()
    {
        lvl_AddBallsSpeed = SaveLoad.savedGame.speedLevel;

        for (int i = 0; i < lvl_AddBallsSpeed; i++)
        {
            balls.AddSpeed();
        }

        game.upgrades.Update_AddBallsSpeedText();
    }

    /// <summary>
    /// Restores the bounds and the level, then replays game.AddScorePerHit as many times as the
    /// saved amount.
    /// </summary>
    public void LoadScorePerHit()
    {
        next_ScorePerHitLvlForAdd = SaveLoad.savedGame.next_ScorePerHitLvlForAdd;
        current_ScorePerHitLvlForAdd = SaveLoad.savedGame.current_ScorePerHitLvlForAdd;

        lvl_AddScorePerHit = SaveLoad.savedGame.scorePerHitLevel;
        for (int i = 0; i < SaveLoad.savedGame.amount_ScorePerHit; i++)
        {
            game.AddScorePerHit();
        }

        game.upgrades.Update_AddScorePerHitText();
    }

    /// <summary>
    /// Only the level is needed, because the offline amount is the level.
    /// </summary>
    public void LoadOfflineIncome()
    {
        lvl_AddOfflineIncome = SaveLoad.savedGame.offlineLevel;

        game.upgrades.Update_AddOfflineIncomeText();
    }

    private YumiMediationSDK_PongIdle ymsdk = null;
    /// <summary>
    /// Every Load runs first, so the sliders below are set from the restored levels and bounds.
    /// </summary>
    private void Start()
    {
        LoadPaddle();
        LoadBalls();
        LoadReaction();
        LoadSpeed();
        LoadScorePerHit();
        LoadOfflineIncome();

        paddleSlider.minValue = current_PaddleLvlForAdd;
        paddleSlider.maxValue = next_PaddleLvlForAdd;
        paddleSlider.value = lvl_AddPaddle;

        ballSlider.minValue = current_BallLvlForAdd;
        ballSlider.maxValue = next_BallLvlForAdd;
        ballSlider.value = lvl_AddBall;

        hitSlider.minValue = current_ScorePerHitLvlForAdd;
        hitSlider.maxValue = next_ScorePerHitLvlForAdd;
        hitSlider.value = lvl_AddScorePerHit;
        // Looked up once here; the button actions call it whenever an upgrade is switched to
        // video.
        ymsdk = FindObjectOfType<YumiMediationSDK_PongIdle>();
        // All video flags start cleared on each run, so switches are recomputed only by later
        // purchases. Each call also logs a show event.
        MakeAddPaddleRV(false);
        MakeAddReactionRV(false);
        MakeAddBallRV(false);
        MakeAddSpeedRV(false);
        MakeAddHitScoreRV(false);
        MakeAddOfflineIncomeRV(false);
    }

    /// <summary>
    /// Whether each upgrade's button plays a rewarded video instead of charging score; set through
    /// the Make...RV methods.
    /// </summary>
    public bool isAddPaddleForRV;
    public bool isAddReactionForRV;
    public bool isAddBallForRV;
    public bool isAddSpeedForRV;
    public bool isAddHitScoreForRV;
    public bool isAddOfflineIncomeForRV;

    /// <summary>
    /// When switched, shows a rewarded video under this placement name and logs a click, without
    /// charging or leveling here. Otherwise it makes a normal paid purchase.
    /// </summary>
    public void AddPaddleButtonAction()
    {
        if (isAddPaddleForRV){
            ymsdk.ShowRewardedVideo("up_paddles");
            Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("AdClick_005");
        }
        else AddPaddle();
    }
    public void AddReactionButtonAction()
    {
        if (isAddReactionForRV){
            ymsdk.ShowRewardedVideo("up_reaction");
            Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("AdClick_005");
        }
            
        else AddPaddlesReaction();
    }
    public void AddBallButtonAction()
    {
        if (isAddBallForRV){
            ymsdk.ShowRewardedVideo("up_balls");
            Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("AdClick_005");
        }
        else AddBall();
    }
    public void AddSpeedButtonAction()
    {
        if (isAddSpeedForRV){
            ymsdk.ShowRewardedVideo("up_speed");
            Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("AdClick_005");
        }
        else AddBallsSpeed();
    }
    public void AddHitScoreButtonAction()
    {
        if (isAddHitScoreForRV){
            ymsdk.ShowRewardedVideo("up_hit_score");
            Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("AdClick_005");
        }
        else AddScorePerHit();
    }
    public void AddOfflineIncomeButtonAction()
    {
        if (isAddOfflineIncomeForRV){
            ymsdk.ShowRewardedVideo("up_offline_income");
            Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("AdClick_005");
        }
        else AddOfflineIncome();
    }

    /// <summary>
    /// Sets the flag and its badge image together. The show event is logged on every call,
    /// including when the flag is cleared.
    /// </summary>
    private void MakeAddPaddleRV(bool isRv)
    {
        isAddPaddleForRV = isRv;
        rvImage_AddPaddle.SetActive(isRv);
        Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("AdShow_005");
    }

    private void MakeAddReactionRV(bool isRv)
    {
        isAddReactionForRV = isRv;
        rvImage_AddPaddleReaction.SetActive(isRv);
        Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("AdShow_005");
    }

    private void MakeAddBallRV(bool isRv)
    {
        isAddBallForRV = isRv;
        rvImage_AddBall.SetActive(isRv);
        Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("AdShow_005");
    }

    private void MakeAddSpeedRV(bool isRv)
    {
        isAddSpeedForRV = isRv;
        rvImage_AddBallSpeed.SetActive(isRv);
        Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("AdShow_005");
    }

    private void MakeAddHitScoreRV(bool isRv)
    {
        isAddHitScoreForRV = isRv;
        rvImage_AddScorePerHit.SetActive(isRv);
        Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("AdShow_005");
    }

    private void MakeAddOfflineIncomeRV(bool isRv)
    {
        isAddOfflineIncomeForRV = isRv;
        rvImage_AddOfflineIncome.SetActive(isRv);
        Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("AdShow_005");
    }

    /// <summary>
    /// Number of upgrades currently switched to video, from zero to six. Purchases raise a new flag
    /// only while this is below two.
    /// </summary>
    private int UpgradesForRVCount()
    {
        int tempCount = 0;
        if (isAddPaddleForRV)
        {
            tempCount++;
        }
        if (isAddReactionForRV)
        {
            tempCount++;
        }
        if (isAddBallForRV)
        {
            tempCount++;
        }
        if (isAddSpeedForRV)
        {
            tempCount++;
        }
        if (isAddHitScoreForRV)
        {
            tempCount++;
        }
        if (isAddOfflineIncomeForRV)
        {
            tempCount++;
        }

        return tempCount;
    }

}
