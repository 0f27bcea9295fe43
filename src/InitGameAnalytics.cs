using UnityEngine;

public class InitGameAnalytics : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Runs in Start, so analytics is initialized only once this object is active in the scene.
        GameAnalyticsSDK.GameAnalytics.Initialize();
    }

    // Update is called once per frame
    void Update () {
		
	}
}
