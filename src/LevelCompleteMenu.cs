/*
 * Drives the level-complete screen: it shows the star rating and switches between a leaderboard
 * button and a sign-in button according to the Google Play sign-in state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using GoogleLogin = GooglePlayGames.PlayGamesPlatform;

public class LevelCompleteMenu : BaseMenu 
{
	public GameObject LeaderboardIcon;
	public GameObject GoogleLoginIcon;
	public Image[] stars;

	private int lastLogged = -1;

	/// <summary>
	/// Stars below winStar stay opaque and the rest get alpha 0.25: with three stars and winStar 2,
	/// the third one is dimmed.
	/// </summary>
	public void setStars(int winStar)
	{
		for (int i = 0; i < stars.Length; i++)
		{
			Image star = stars[i];
			star.gameObject.SetActive(true);
			Color color = star.color;
			color.a = winStar < (i + 1) ? 0.25f : 1f;
			star.color = color;
		}
	}

	private void Update()
	{
		activateButtons(Social.localUser.authenticated);
	}

	public void OnMainMenu()
	{
		Debug.Log("GameOverMenu.mainMenu");
		UnityEngine.Application.LoadLevel(0);
	}

	public void OnShare()
	{
		GameState.sState.OnShare();
	}

	public void OnLeaderboards()
    {
        GameState.sState.getGooglePlayServices().ShowLeaderbord();
	}
	
	public void OnGoogleLogin()
	{
        GameState.sState.getGooglePlayServices().Authenticate(true, (bool logged) =>
		{
			activateButtons(logged);
		});
	}

	/// <summary>
	/// lastLogged starts at -1, so the first call always applies. After that, the buttons change
	/// only when the state flips, even though Update checks every frame.
	/// </summary>
	void activateButtons(bool logged)
	{
		if (lastLogged != (logged?1:0))
		{
			lastLogged = logged ? 1 : 0;
			LeaderboardIcon.SetActive(logged);
			GoogleLoginIcon.SetActive(!logged);
		}
	}
}
