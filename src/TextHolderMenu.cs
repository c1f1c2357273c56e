/*
 * On Awake, sets the start and leaderboard labels from text loaded through Res.Loader.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextHolderMenu : MonoBehaviour
{
	public Text start;
	public Text leaderboard;

	// Use this for initialization
	void Awake ()
	{
		start.text = Res.Loader.LoadText(Res.File.Text_Start);
		leaderboard.text = Res.Loader.LoadText(Res.File.Text_Leaderboard);
	}	
}
