/*
 * Starts the Facebook SDK on Awake, or only logs app activation if it is already running. While
 * the SDK hides the game it pauses game time, and static helpers log named app events.
 */
using Facebook.Unity;
using UnityEngine;

public class FacebookInit : MonoBehaviour
{
    private void Awake()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            FB.ActivateApp();
        }
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // A time scale of 0 freezes time-scaled updates while the game is hidden, and 1
            // restores normal speed.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    public static void Level5Event()
    {
        FB.LogAppEvent("Level 5");
    }

    public static void AbilityLevelUpTo10Event()
    {
        FB.LogAppEvent("Ability Level Up To 10");
    }

    public static void ClickOnIAPEvent()
    {
        FB.LogAppEvent("Click On IAP");
    }
}
