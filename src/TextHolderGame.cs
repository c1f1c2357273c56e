/*
 * Fills the in-game labels on Awake with text loaded through Res.Loader. The restart and main-menu
 * strings each fill two labels. Each Text field must be assigned, or Awake stops at the first one
 * that is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextHolderGame : MonoBehaviour
{
	public Text gameOver;
	public Text wave;
	public Text continueText;
	public Text restartMenu;
	public Text mainMenu;
	public Text restartGOM;
	public Text leaderboard;
	public Text mainMenuGOM;
	public Text levelCompleted;

	// Use this for initialization
	void Awake ()
	{
		gameOver.text = Res.Loader.LoadText(Res.File.Text_GameOver);
		wave.text = Res.Loader.LoadText(Res.File.Text_Wave);
		continueText.text = Res.Loader.LoadText(Res.File.Text_Continue);
		restartMenu.text = Res.Loader.LoadText(Res.File.Text_Restart);
		mainMenu.text = Res.Loader.LoadText(Res.File.Text_MainMenu);
		restartGOM.text =  Res.Loader.LoadText(Res.File.Text_Restart);
		leaderboard.text = Res.Loader.LoadText(Res.File.Text_Leaderboard);
		mainMenuGOM.text =  Res.Loader.LoadText(Res.File.Text_MainMenu);
		levelCompleted.text = Res.Loader.LoadText(Res.File.Text_LevelCompleted);
	}
}
