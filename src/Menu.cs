using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : BaseMenu 
{
    public GoogleAnalyticsV3 googleAnalytics;

	public void onMainMenu()
	{
		Debug.Log("Menu.mainMenu");
		// Time.timeScale persists across scene loads, so it is reset to 1 before leaving.
		Time.timeScale = 1f;
        // The quit level is logged to both analytics services before the scene changes.
        googleAnalytics.LogEvent("game", "game_event", "level_interrupted_" + GameState.sState.currentLevel, 0);
        Firebase.Analytics.FirebaseAnalytics.LogEvent("level_interrupted", "level", GameState.sState.currentLevel);
        Application.LoadLevel(0);
	}

	public void onRestart()
	{
		Debug.Log("Menu.onRestart");
		Time.timeScale = 1f;
        Application.LoadLevel(1);
	}

	public void onExit()
	{
		Debug.Log("Menu.exit");
		Time.timeScale = 1f;
		Application.Quit();
	}

	public void onContinue()
	{
		Debug.Log("Menu.continue");
		Close();
	}
}
