using UnityEngine;

public class InitAppsFlyer : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // These keys are placeholders and have to be replaced with real values before attribution
        // works.
        AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
        AppsFlyer.setAppID("YOUR_APP_ID");
        AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY", "Features");
    }

    // Update is called once per frame
    void Update()
    {
    }
}
