/*
 * Pays out score for time away. The amount grows with the elapsed minutes since the saved
 * timestamp, the offline-income upgrade level and the score needed two levels ahead. A panel
 * offers the normal payout or a doubled one after a rewarded video. Collecting resets the
 * timestamp, which restarts accumulation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class OfflineIncome : MonoBehaviour
{
    public GameController game;
    public IdleController idle;

    public GameObject offlinePanel;
    public GameObject offlineIncomeParticles;
    public Text offlineIncomeText;
    public Button doubleIncomeButton;

    public int OfflineIncomeAmount
    {
        get
        {
            // Recomputed from the clock on every read. Example: upgrade level 10 gives 1.7, a
            // level score of 1000 and 720 minutes give 0.5, so 1.7 × 1000 × 0.5 = 850.
            return Mathf.RoundToInt((1 + idle.lvl_AddOfflineIncome * 0.07f) *
                                    game.leveling.scoresForLevel(game.leveling.Level + 2) *
                                    (minutesFromLastIncome() / 1440f));
        }
    }

    void Awake()
    {
        offlinePanel.SetActive(false);
        Debug.Log("Offline amount " + OfflineIncomeAmount + " " + DateTime.Now);
    }

    void Start()
    {
        // A zero score counts as a fresh game, so the timestamp is reset instead of paying out.
        if (game.Score > 0)
        {
            if (offlinePanel.activeSelf == false)
            {
                LeanTween.delayedCall(1f, () => { ShowOfflineIncomePanel(); });
            }
        }
        else
        {
            offlinePanel.SetActive(false);
            offlineIncomeParticles.SetActive(false);

            SaveLoad.savedGame.lastOfflineIncomeDateTime = DateTime.Now;
        }
    }

    public void ShowOfflineIncomePanel()
    {
        var income = OfflineIncomeAmount;
        Debug.Log("income " + OfflineIncomeAmount);
        // Below one unit the panel stays hidden and the timestamp is not reset, so time keeps
        // accruing.
        if (income < 1)
        {
            return;
        }

        doubleIncomeButton.interactable = YumiAdsManager.Instance.CurrentVideoIsReady;
        offlinePanel.SetActive(true);
        offlineIncomeText.text = game.upgrades.FormatToK(income);

        offlineIncomeParticles.SetActive(false);

        game.bonus.HideRandomBonusButton();

        Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("AdShow_004");
    }

    public void GetOfflineIncome()
    {
        offlinePanel.SetActive(false);
        offlineIncomeParticles.SetActive(true);
        game.Score += OfflineIncomeAmount;

        if (SaveLoad.savedGame.isNoAds != 1)
        {
            // Checked before the timestamp reset below, so it measures the absence just paid out.
            if (minutesFromLastIncome() > 60)
            {
                FindObjectOfType<YumiMediationSDK_PongIdle>().ShowInterstitial();
            }
        }

        SaveLoad.savedGame.lastOfflineIncomeDateTime = DateTime.Now;
    }

    public void GetDoubleOfflineIncome()
    {
        // Only requests the video. The doubled score is added in GetDoubleOfflineIncomeCallback.
        FindObjectOfType<YumiMediationSDK_PongIdle>().ShowRewardedVideo("offline_x2");
        Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("AdClick_004");
    }

    public void GetDoubleOfflineIncomeCallback()
    {
        game.bonus.HideRandomBonusButton();
        offlinePanel.SetActive(false);
        offlineIncomeParticles.SetActive(true);
        game.Score += OfflineIncomeAmount * 2;

        SaveLoad.savedGame.lastOfflineIncomeDateTime = DateTime.Now;
    }

    private void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            Debug.Log("focus");

            if (!offlinePanel.activeSelf)
            {
                ShowOfflineIncomePanel();
            }
        }
    }

    int minutesFromLastIncome()
    {
        // The cast truncates, so 59.9 minutes counts as 59.
        return (int) ((DateTime.Now - SaveLoad.savedGame.lastOfflineIncomeDateTime).TotalMinutes);
    }
}
