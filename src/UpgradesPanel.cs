using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The six upgrade buttons with their price, level and amount texts. The lists follow the order
/// paddle, reaction, ball, speed, score per hit, offline income.
/// </summary>
public class UpgradesPanel : MonoBehaviour
{
    public GameController game;
    public IdleController idle;

    public Slider energySlider;
    public Text energyText;

    public List<Button> upgradeButtons;
    public List<Text> priceTexts;
    public List<Text> levelTexts;
    public List<Text> amountTexts;

    public void CheckIfUpgradeButtonsAvaliable()
    {
        // A button offered for a rewarded video stays usable whatever the score.
        upgradeButtons[0].interactable = idle.Price_AddPaddle <= game.Score || idle.isAddPaddleForRV;
        upgradeButtons[1].interactable = idle.Price_AddPaddlesReaction <= game.Score || idle.isAddReactionForRV;
        upgradeButtons[2].interactable = idle.Price_AddBall <= game.Score || idle.isAddBallForRV;
        upgradeButtons[3].interactable = idle.Price_AddBallsSpeed <= game.Score || idle.isAddSpeedForRV;
        upgradeButtons[4].interactable = idle.Price_AddScorePerHit <= game.Score || idle.isAddHitScoreForRV;
        upgradeButtons[5].interactable = idle.Price_AddOfflineIncome <= game.Score || idle.isAddOfflineIncomeForRV;
    }

    public void Update_AddPaddleText()
    {
        SetUpgradeTexts(0, idle.Price_AddPaddle, idle.lvl_AddPaddle, idle.Amount_Paddles.ToString());
    }

    public void Update_AddPaddlesReactionText()
    {
        SetUpgradeTexts(1, idle.Price_AddPaddlesReaction, idle.lvl_AddPaddlesReaction, idle.Amount_PaddlesReaction.ToString("0.##"));
    }

    public void Update_AddBallText()
    {
        SetUpgradeTexts(2, idle.Price_AddBall, idle.lvl_AddBall, idle.Amount_Balls.ToString());
    }

    public void Update_AddBallsSpeedText()
    {
        SetUpgradeTexts(3, idle.Price_AddBallsSpeed, idle.lvl_AddBallsSpeed, idle.Amount_BallsSpeed.ToString("0.##"));
    }

    public void Update_AddScorePerHitText()
    {
        SetUpgradeTexts(4, idle.Price_AddScorePerHit, idle.lvl_AddScorePerHit, idle.Amount_ScorePerHit.ToString());
    }

    public void Update_AddOfflineIncomeText()
    {
        SetUpgradeTexts(5, idle.Price_AddOfflineIncome, idle.lvl_AddOfflineIncome, idle.Amount_OfflineIncome.ToString());
    }

    private void SetUpgradeTexts(int index, int price, int level, string amount)
    {
        priceTexts[index].text = FormatToK(price);
        levelTexts[index].text = game.local.lvlString[game.local.lang].text + level;
        amountTexts[index].text = amount;
        // The price or a video offer may have changed with the level.
        CheckIfUpgradeButtonsAvaliable();
    }

    /// <summary>Under 1000 as it is; from 1000 on, thousands with one decimal: 1500 is "1.5K".</summary>
    public string FormatToK(int value)
    {
        if (value < 1000)
        {
            return value.ToString();
        }
        return (value / 1000f).ToString("0.0") + "K";
    }
}
