/*
 * In-game menu handlers. Each handler that leaves the scene or quits first resets Time.timeScale
 * to 1. Going back to the main menu also reports the current level as interrupted to Google
 * Analytics and Firebase.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : BaseMenu 
{
    public GoogleAnalyticsV3 googleAnalytics;

	public void onMainMenu()
	{
		Debug.Log("Menu.mainMenu");
		Time.timeScale = 1f;
        googleAnalytics.LogEvent(Constants.CATEGORY_GAME, Constants.EVENT_GAME, Constants.LEVEL_INTERRUPTED + GameState.sState.currentLevel, 0);
        Firebase.Analytics.FirebaseAnalytics.LogEvent(Constants.FirebaseConstants.E_LEVEL_INTERRUPTED, Constants.FirebaseConstants.P_LEVEL, GameState.sState.currentLevel);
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
