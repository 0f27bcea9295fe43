/*
 * Asks YumiAdsManager for a rewarded video only when one is ready; otherwise it logs and grants
 * nothing. The reward comes back through a callback that keeps the placement string, and
 * OnRewarded switches on it. The six up_ placements call IdleController's upgrade methods with
 * true, and the rest call the leveling or offline double-income callbacks or
 * CollectDiamonds(true). A placement missing from the switch still plays its video but grants
 * nothing.
 */
using UnityEngine;

/// <summary>
/// The game's side of the ad SDK: plays a rewarded video for a placement and, on the reward, calls
/// what that placement grants.
/// </summary>
public class YumiMediationSDK_PongIdle : MonoBehaviour
{
    public IdleController idle;
    public LevelingController leveling;
    public OfflineIncome offline;
    public Collection collection;

    public void ShowRewardedVideo(string placement)
    {
        if (!YumiAdsManager.Instance.CurrentVideoIsReady)
        {
            Debug.Log("Rewarded video is not ready: " + placement);
            return;
        }
        // The lambda captures placement, so the callback knows which grant to make.
        YumiAdsManager.Instance.PlayRewardedVideo(placement, () => OnRewarded(placement));
    }

    public void ShowInterstitial()
    {
        YumiAdsManager.Instance.ShowInterstitial();
    }

    private void OnRewarded(string placement)
    {
        switch (placement)
        {
            case "up_paddles":
                idle.AddPaddle(true);
                break;
            case "up_reaction":
                idle.AddPaddlesReaction(true);
                break;
            case "up_balls":
                idle.AddBall(true);
                break;
            case "up_speed":
                idle.AddBallsSpeed(true);
                break;
            case "up_hit_score":
                idle.AddScorePerHit(true);
                break;
            case "up_offline_income":
                idle.AddOfflineIncome(true);
                break;
            case "bonus_level_up":
                leveling.CollectDoubleLevelUpBonusCallback();
                break;
            case "offline_x2":
                offline.GetDoubleOfflineIncomeCallback();
                break;
            case "sell_collectable":
                collection.CollectDiamonds(true);
                break;
        }
    }
}
