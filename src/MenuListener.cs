/*
 * Drives the title scene. It switches between the main, levels and about panels, and keeps the
 * sound and joystick choices in PlayerPrefs. It also loads scene 1 for an unlocked level after
 * storing that level in GameState. GameState.sState.isLevelMainMenuOpened persists across scene
 * loads, so Start reopens whichever panel was last shown. Clicks and screens are logged to Google
 * Analytics, and the joystick choice is also set as a Firebase user property.
 */
using UnityEngine;
using System.Collections;
using Firebase.Analytics;

public class MenuListener : MonoBehaviour {

	/// <summary>
	/// Key names for PlayerPrefs and the Firebase user property.
	/// </summary>
	private const string sound = "sound";
	
	private const string joystick = "joystick";

	public GameObject MenuPanel;
	public GameObject LevelsPanel;

	public GameObject AboutPanel;

	public UnityEngine.UI.Text SoundButton;
	
	public UnityEngine.UI.Text JoystickButton;

	public GoogleAnalyticsV3 googleAnalytics;

	void Update() {
		// The back key steps outward: about returns to main, levels returns to main, and main
		// quits the app.
		if (Input.GetKeyDown(KeyCode.Escape)) {
            if (AboutPanel.activeInHierarchy) {
                MenuPanel.SetActive(true);
                AboutPanel.SetActive(false);
                return;
            }

			if (!GameState.sState.isLevelMainMenuOpened) {
				Application.Quit();
            } else {
				openLevels(false);
            }
		}
    }

	void Start() {
		openLevels(GameState.sState.isLevelMainMenuOpened);

		bool soundEnable = isSoundAvailable();
		changeSoundText(soundEnable);
		AudioListener.volume = soundEnable ? 1 : 0;

		changeJoystickText(getJoystickState());
    }
	
	public void onStart() {

		Game game = Game.getGame ();
		// On first launch the flag is saved before level 1 loads. The levels list is then marked
		// open, so returning to this scene shows it.
		if (game.firstLaunch) {
			game.firstLaunch = false;
			game.save();
			onLevelSelected(1);
			GameState.sState.isLevelMainMenuOpened = true;
		} else {		
			openLevels (true);
		}

		googleAnalytics.LogEvent(Constants.CATEGORY_MENU, Constants.EVENT_CLICK, Constants.START, 0);
	}

	public void onLeaderboard() {
		GameState.sState.getGooglePlayServices().ShowLeaderbord();
		googleAnalytics.LogEvent(Constants.CATEGORY_MENU, Constants.EVENT_CLICK, Constants.LEADERBOARD, 0);
	}

	public void onSettings() {
		googleAnalytics.LogEvent(Constants.CATEGORY_MENU, Constants.EVENT_CLICK, Constants.SETTINGS, 0);
	}
	
	public void onAbout() {
		googleAnalytics.LogEvent(Constants.CATEGORY_MENU, Constants.EVENT_CLICK, Constants.ABOUT, 0);
		MenuPanel.SetActive(false);
        AboutPanel.SetActive(true);
    }

	public void onBack() {
		MenuPanel.SetActive(true);
		AboutPanel.SetActive(false);
	}

	public void onLevelSelected(int level) {
		if (isLevelUnlocked(level)) {
			
			GameState.sState.currentLevel = level;
			Application.LoadLevel(1);
			
			Debug.Log("Loaded level " + level);
			googleAnalytics.LogEvent(Constants.CATEGORY_MENU, Constants.EVENT_CLICK, Constants.LEVEL_SELECTED + level, level);
		}
	}

	public void onSoundOnOff() {
		if (isSoundAvailable()) {
			changeSoundText(false);
			AudioListener.volume = 0;
			PlayerPrefs.SetInt(sound, 0);
		} else {
			changeSoundText(true);
			AudioListener.volume = 1;
			PlayerPrefs.SetInt(sound, 1);
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Cycles 1 to 2 and back. A stored 0 also becomes 1, since 0+1 is 1.
	/// </summary>
	public void onJoystickOnOff() {
		int state = getJoystickState();
		state = state + 1;
		if (state > 2) {
			state = 1;
		}
		PlayerPrefs.SetInt(joystick, state);
		changeJoystickText(state);

		PlayerPrefs.Save();
	}

	private void changeSoundText(bool on) {
		if (on) {
			SoundButton.text = Res.Loader.LoadText(Res.File.Text_SoundOn);
        } else {
			SoundButton.text = Res.Loader.LoadText(Res.File.Text_SoundOff);
		}
	}

	private void changeJoystickText(int state) {
		switch (state) {
		// 0 and 1 both mean the left layout. Any other value leaves the text and the property
		// unchanged.
		case 0: case 1:
			JoystickButton.text = Res.Loader.LoadText(Res.File.Text_JoystickLeft);
			FirebaseAnalytics.SetUserProperty(joystick, Constants.FirebaseConstants.PR_JOYSTICK_1);
			break;
			
		case 2:
			JoystickButton.text = Res.Loader.LoadText(Res.File.Text_JoystickRight);
			FirebaseAnalytics.SetUserProperty(joystick, Constants.FirebaseConstants.PR_JOYSTICK_2);
			break;
		}
	}

	private bool isSoundAvailable() {
		// A missing key defaults to 1, so sound stays on until it is turned off.
		if (PlayerPrefs.GetInt(sound, 1) == 1) {
			return true;
		}

		return false;
	}

	private int getJoystickState() {
		return PlayerPrefs.GetInt(joystick, 1);
    }

	private void openLevels(bool isOpened) {
		GameState.sState.isLevelMainMenuOpened = isOpened;
		if (isOpened) {
			googleAnalytics.LogScreen(Constants.LEVELS_MENU);
		} else {
			googleAnalytics.LogScreen(Constants.MAIN_MENU);
		}
		// Exactly one of the two panels is active after this call.
		MenuPanel.SetActive(!isOpened);
		LevelsPanel.SetActive(isOpened);
	}

	private bool isLevelUnlocked(int level) {
		// level is 1-based, so level 1 reads index 0.
		ArrayList levels = Game.getGame().levels;
		
		return ((Level)levels[level - 1]).opened;
	}
}
