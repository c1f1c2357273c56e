/*
 * Button handlers for the game-over screen: new game loads scene 1 and main menu loads scene 0,
 * while leaderboard, achievements and share are passed on to the shared GameState.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverMenu : BaseMenu
{
	public void OnNewGame()
	{
		Debug.Log("GameOverMenu.mainMenu");
		UnityEngine.Application.LoadLevel(1);
	}

	public void OnMainMenu()
	{
		Debug.Log("GameOverMenu.mainMenu");
		UnityEngine.Application.LoadLevel(0);
	}

	public void OnLeaderboards()
	{
		GameState.sState.getGooglePlayServices().ShowLeaderbord();
	}

	public void OnAchievements()
	{
		GameState.sState.getGooglePlayServices().ShowAchievements();
	}

	public void OnShare()
	{
		GameState.sState.OnShare();
	}
}
