/*
 * Shows one level's tile: a lock while the saved level is closed, otherwise stars, plus a
 * localized title with the level number.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelLockView : MonoBehaviour {

	public Image locked;

	public Text text;

	public int level;

	public Image[] stars;

	// Use this for initialization
	void Start () {
		Level levelObj = (Level)Game.getGame().levels[level - 1];

		bool opened = levelObj.opened;
		int numOfStars = levelObj.stars;

		locked.gameObject.SetActive(!opened);

		if (opened) {
			for (int i = 0; i < stars.Length; i++) {
				Image image = stars[i];
				image.gameObject.SetActive(true);
				Color color = image.color;
				// With 2 stars earned, images 0 and 1 are opaque and image 2 gets 0.25 alpha.
				color.a = numOfStars < (i + 1) ? 0.25f : 1;
				image.color = color;
			}
		}

		string format = Res.Loader.LoadText(Res.File.Text_Level);

		text.text = string.Format(format, level);
	}
}
