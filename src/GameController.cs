/*
 * Runs one level's session: it tracks player hit points and drives the HP slider, and it shows the
 * score that its ScoreCalculator pushes through onScoreChanged. Awake reads the current level from
 * the persistent GameState and registers this object as the calculator's listener. When the level
 * is completed, it works out stars from the hit ratio, unlocks the next level, saves, and computes
 * a level score. It then logs analytics and reports the total score before opening the
 * level-complete menu. On game over it shows a message for gameOverWait seconds and then opens the
 * game-over menu, and the Escape key and application pause are routed to the menus.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Firebase.Analytics;

public class GameController :  MonoBehaviour, ScoreCalculator.Listener {

    /// <summary>
    /// When set, every frame refills hit points to 100 and forces the player's weapon to damage
    /// 1000 and fire rate 0.1.
    /// </summary>
    public bool isChuckNorris;
    public WavesController wavesController;
    public float playerHp;
    /// <summary>
    /// Captured in Start from the inspector value of playerHp. If that starts at 0 or below, this
    /// stays at its default 0 and AddHp then caps hit points at 0.
    /// </summary>
    private float maxPlayerHp;
    public Slider hpSlider;

    public Text scoreText;
    public Text gameOverText;
    public float gameOverWait;

	public GameOverMenu gameOverMenu;
	public Menu menu;
	public LevelCompleteMenu levelCompleteMenu;

    [System.Serializable] public class OnLevelCompleted : UnityEngine.Events.UnityEvent<long> { }

	public GoogleAnalyticsV3 googleAnalytics;

	private bool gameOver;
	/// <summary>
	/// Set once the game-over or level-complete menu opens; after that, Escape loads another scene
	/// instead of toggling the pause menu.
	/// </summary>
	private bool menuOpened;
    
    private float score;
    private int currentLevel;

    private ScoreCalculator scoreCalculator;

    /// <summary>
    /// Time.time at Start, used for the play time sent to analytics and for the time bonus in the
    /// level score.
    /// </summary>
    private float startGameTime;

    void Awake() {
        // GameState.sState must already exist here, because it is dereferenced without a check.
        currentLevel = GameState.sState.currentLevel;
        scoreCalculator = new ScoreCalculator();
        scoreCalculator.setListener(this);
    }

    // Use this for initialization
    void Start () {
        score = 0;
        UpdateScore();

        if (playerHp > 0)
        {
            maxPlayerHp = playerHp;
        }

        // A stored "joystick" value above 1 means the joystick also moves the ship; the default 1
        // means it does not.
        var isJoystickWithMove = PlayerPrefs.GetInt("joystick", 1) > 1;
		googleAnalytics.LogEvent(Constants.CATEGORY_GAME, Constants.EVENT_SETTINGS, isJoystickWithMove ? Constants.CONTROL_JOYSTICK_2 : Constants.CONTROL_JOYSTICK_1, currentLevel);

        startGameTime = Time.time;
    }
	
	// Update is called once per frame
	void Update () {
		handleBack();

        if (isChuckNorris)
        {
            playerHp = 100.0f;
            Weapon weapon = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>();
            weapon.damage = 1000.0f;
            weapon.fireRate = 0.1f;
        }

        // The slider follows playerHp every frame, so changes other scripts make to playerHp show
        // up without any call.
        hpSlider.value = playerHp;
	}

    public void AddHp(float hp)
    {
        // Once GameOverImpl has run, healing is ignored.
        if (gameOver)
        {
            return;
        }

        // Example: with a maximum of 100, hp 90 plus 25 gives 115, so playerHp becomes 100.
        // Negative values lower hp with no floor here.
        float newHp = playerHp + hp;
        if (newHp <= maxPlayerHp)
        {
            playerHp = newHp;
        }
        else
        {
            playerHp = maxPlayerHp;
        }
    }

    public void UpWeapon()
    {
        Weapon weapon = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>();
        weapon.Upgrade();
    }

    void UpdateScore()
    {
        scoreText.text = "" + score;
    }

    public void GameOver()
    {
        // Runs as a coroutine so the game-over text can stay on screen for gameOverWait before the
        // menu appears.
        StartCoroutine(GameOverImpl());
    }

    public ScoreCalculator getScoreCalculator()
    {
        return scoreCalculator;
    }

    #region ScoreCalculator.Listener implementation

    /// <summary>
    /// Explicit interface implementation, so it is reachable only through a
    /// ScoreCalculator.Listener reference, which is how the calculator calls it.
    /// </summary>
    void ScoreCalculator.Listener.onScoreChanged(float actualScore)
    {
        score = actualScore;
        UpdateScore();
    }

    #endregion

    public void OnLevelStarted()
    {
		googleAnalytics.LogEvent(Constants.CATEGORY_GAME, Constants.EVENT_GAME, Constants.LEVEL_STARTED + currentLevel, currentLevel);
        FirebaseAnalytics.LogEvent(Constants.FirebaseConstants.E_LEVEL_STARTED, Constants.FirebaseConstants.P_LEVEL, currentLevel);
    }

    public void OnLevelComplited()
	{
        // Completing the level earns at least one star even when the hit ratio is below ONE_STAR.
        int stars = 1;

		Game game = Game.getGame();
		ArrayList levels = game.levels;

	    // currentLevel is 1-based and index is its slot in the saved list. The next level's slot,
	    // levels[currentLevel], is unlocked only if it exists.
	    int index = currentLevel - 1;
	    if (index >= 0 && index < levels.Count)
	    {
            if (currentLevel < levels.Count)
	        {
                   ((Level) levels[currentLevel]).opened = true;
	        }

            var rates = scoreCalculator.getCurrentRates();
            // Example: a ratio of 0.85 gives 2 stars, 0.95 or more gives 3, and anything under 0.8
            // keeps 1.
            if (rates >= ScoreCalculator.TWO_STAR && rates < ScoreCalculator.THREE_STAR)
            {
                stars = 2;
            }
            else if (rates >= ScoreCalculator.THREE_STAR)
            {
                stars = 3;
            }

            Level level = (Level)levels[index];
	        var currentStars = level.stars;
            // Stars only ever rise, so a weaker replay keeps the best earlier result.
            if (stars > currentStars)
	        {
                level.stars = stars;
	        }

	        game.save();
	    }

        float timeOfGame = Time.time - startGameTime;

        // Example: score 1500, 40 hp and 100 seconds give 1500 + 120 + 200 = 1820. Shorter games
        // earn a larger time bonus.
        var levelScore = (long)(score + playerHp * 3.0f + 20000.0f / timeOfGame);
        Game.getGame().setNewScoreForLevel(index, (int) levelScore);

		googleAnalytics.LogEvent(Constants.CATEGORY_GAME, Constants.EVENT_GAME, Constants.LEVEL_COMPLETED + currentLevel, currentLevel);
        FirebaseAnalytics.LogEvent(Constants.FirebaseConstants.E_LEVEL_COMPLETED, Constants.FirebaseConstants.P_LEVEL, currentLevel);

        FirebaseAnalytics.LogEvent(Constants.FirebaseConstants.E_GAME_WIN, Constants.FirebaseConstants.P_TIME_GAME_S, (int)timeOfGame);

        // The highest completed level number is persisted and only rises; the analytics user
        // property is updated only when it does.
        int maxCompletedLevelNumber = PlayerPrefs.GetInt("max_completed_level", 0);
        if (currentLevel > maxCompletedLevelNumber)
        {
            maxCompletedLevelNumber = currentLevel;
            PlayerPrefs.SetInt("max_completed_level", maxCompletedLevelNumber);
            PlayerPrefs.Save();

            FirebaseAnalytics.SetUserProperty(Constants.FirebaseConstants.PR_COMPLETED_LEVELS, maxCompletedLevelNumber.ToString());
        }

        GooglePlayServices gps = GameState.sState.getGooglePlayServices();
        gps.ReportScore(Game.getGame().getTotalScore());

        // This guard keeps a repeated completion call from reopening the menu or resetting its
        // stars.
        if (levelCompleteMenu.isOpened() == false)
        {
            levelCompleteMenu.setStars(stars);
            levelCompleteMenu.Open(true);

            menuOpened = true;
        }
	}

    IEnumerator GameOverImpl()
    {
        gameOverText.gameObject.SetActive(true);
        gameOver = true;

        var timeGame = Time.time - startGameTime;
        googleAnalytics.LogEvent(Constants.CATEGORY_GAME, Constants.EVENT_GAME, Constants.GAME_OVER, currentLevel);

        FirebaseAnalytics.LogEvent(Constants.FirebaseConstants.E_GAME_OVER, Constants.FirebaseConstants.P_TIME_GAME_S, (int) timeGame);

        yield return new WaitForSeconds(gameOverWait);

        gameOverText.gameObject.SetActive(false);
        OpenGameOverMenu();
    }

    void handleBack() {
        // Escape is also the Android back key.
        if (Input.GetKeyDown (KeyCode.Escape)) {
            if (menuOpened) {
                // With an end-of-level menu open, this loads the scene whose build index is one
                // below the current one.
                Application.LoadLevel(Application.loadedLevel - 1);
            }
            else {
		        OpenCloseMenu();
	        }
        }
    }

	void OpenGameOverMenu()
	{
		// Does nothing when no menu is assigned or when it is already showing.
		if (gameOverMenu != null && gameOverMenu.isOpened() == false) {
			gameOverMenu.Open(false);
			menuOpened = true;
		}
	}

	void OpenCloseMenu() {
		if (menu != null) {
			if (menu.isOpened()) {
				menu.Close();
			}
			else {
				menu.Open(true);
			}
		}
	}

    void OnApplicationPause(bool pauseStatus) {
        // Only pausing acts; resuming leaves the menus as they are. The pause menu opens unless
        // it, the game-over menu or the level-complete menu is already showing.
        if (pauseStatus == true) {
            if (menu != null) {
                if (menu.isOpened() == false) {

                    bool isAnotherMenuOpened = false;

                    if (gameOverMenu != null) {
                        isAnotherMenuOpened = gameOverMenu.isOpened();
                    }

                    if (isAnotherMenuOpened == false && levelCompleteMenu != null) {
                        isAnotherMenuOpened = levelCompleteMenu.isOpened();
                    }

                    if (isAnotherMenuOpened == false) {
                        menu.Open(true);
                    }
                }
            }
        }
    }
}
