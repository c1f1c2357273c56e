using UnityEngine;

/// <summary>
/// Scene-persistent singleton holding the chosen level and shared services.
/// </summary>
public class GameState : MonoBehaviour {

	public static GameState sState;

	public GoogleAnalyticsV3 googleAnalytics;

    GooglePlayServices googlePlayServices;

    [HideInInspector]
    public int currentLevel;
	[HideInInspector]
    public bool isLevelMainMenuOpened;

	void Awake () {

		//determine if this instance is the one and only GameState instance
		if (sState == null) {
			//persist GameState across scenes
			DontDestroyOnLoad (gameObject);
			
			//assign the globally accessible variable...
			sState = this; 

            googlePlayServices = GetComponent<GooglePlayServices>();

            googleAnalytics.DispatchHits();
            googleAnalytics.StartSession();	
		}
		//determine if this instance is NOT the assigned sState object
		else if (sState != this) {
			//destory this instance since it's not the only one
			Destroy(gameObject);
		}

	}

    public GooglePlayServices getGooglePlayServices()
    {
        return googlePlayServices;
    }

	public void OnShare() {
		googleAnalytics.LogEvent(Constants.CATEGORY_MENU, Constants.EVENT_CLICK, Constants.SHARE, 0);
    }
}
