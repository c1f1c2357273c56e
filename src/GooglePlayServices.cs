/*
 * Keeps one persistent Google Play Games object that makes the platform Unity's Social backend. It
 * then offers sign-in, the leaderboard and achievement screens, and score reporting. Each action
 * checks sign-in first and, if needed, signs in and carries on from the callback.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

using GoogleLogin = GooglePlayGames.PlayGamesPlatform;

public class GooglePlayServices : MonoBehaviour
{
    private const string leaderBoard = "LEADERBOARD_ID_PLACEHOLDER";
    static GooglePlayServices sInstance;
    /// <summary>
    /// The first instance survives scene loads and sets up the platform once; any later copy
    /// created by a reloaded scene destroys itself.
    /// </summary>
    void Awake()
    {
        if (sInstance == null)
        {
            DontDestroyOnLoad(gameObject);
            sInstance = this;
            var cfg = new PlayGamesClientConfiguration.Builder()
                .Build();
            GoogleLogin.InitializeInstance(cfg);
            GoogleLogin.DebugLogEnabled = true;
            GoogleLogin.Activate();
        }
        else if (sInstance != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Sign-in started by the user always runs. Automatic attempts are counted in the PlayerPrefs
    /// key GPS and stop after three, whether or not they succeed. When neither case applies, the
    /// callback is never called.
    /// </summary>
    public void Authenticate(bool fromUser, System.Action<bool> callback)
    {
        int count = PlayerPrefs.GetInt("GPS", 0);
        if (fromUser)
            Social.localUser.Authenticate(callback);
        else if (count < 3)
        {
            Social.localUser.Authenticate(callback);
            count++;
            PlayerPrefs.SetInt("GPS", count);
            PlayerPrefs.Save();
        }
    }

    public void ShowLeaderbord()
    {
        Debug.Log("ShowLeaderbord");
        if (Social.localUser.authenticated)
            ((GoogleLogin)Social.Active).ShowLeaderboardUI(leaderBoard);
        else
            Authenticate(true, (bool success) =>
            {
                if (success)
                {
                    // Sends the total of all level scores before the leaderboard opens.
                    Social.ReportScore(Game.getGame().getTotalScore(), leaderBoard, (bool posted) =>
                    {
                    });
                    ((GoogleLogin)Social.Active).ShowLeaderboardUI(leaderBoard);
                }
            });
    }

    public void ShowAchievements()
    {
        Debug.Log("ShowAchievements");
        if (Social.localUser.authenticated)
            Social.ShowAchievementsUI();
        else
            Authenticate(true, (bool success) =>
            {
                if (success)
                {
                    Social.ShowAchievementsUI();
                }
            });
    }

    /// <summary>
    /// Uses automatic sign-in, so once three automatic attempts have been used, scores from a
    /// player who is not signed in are not sent.
    /// </summary>
    public void ReportScore(long score)
    {
        Debug.Log("ReportScore " + score);
        if (Social.localUser.authenticated)
            Social.ReportScore(score, leaderBoard, (bool posted) =>
        {
        });
        else
            Authenticate(false, (bool success) =>
            {
                if (success)
                {
                    Social.ReportScore(score, leaderBoard, (bool posted) =>
                    {
                    });
                }
            });
    }
}
