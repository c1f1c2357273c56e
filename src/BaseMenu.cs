/*
 * Shows and hides one panel, and can freeze game time while the panel is open.
 */
using UnityEngine;


/*
 * 
 * This class is used for view manegment. Opens and closes panels.
 * 
 * */

public class BaseMenu : MonoBehaviour {

	public GameObject panel;
	
	private bool opened = false;

	/// <summary>
	/// Records whether this Open froze time, so Close sets timeScale back to 1 only in that case. A
	/// second Open while the panel is open does nothing.
	/// </summary>
	private bool withPaused = false;

	public bool isOpened() {
		return opened;
	}

	public void Open(bool withPause) {
		if (!opened) {
			Debug.Log("BaseMenu.open");
			panel.SetActive(true);
			opened = true;

			if (withPause) {
				Time.timeScale = 0;
				withPaused = true;
			}
		}
	}

	public void Close() {
		if (opened) {
			Debug.Log("BaseMenu.close");
			panel.SetActive(false);
			opened = false;

			if (withPaused) {
				Time.timeScale = 1;
				withPaused = false;
			}
		}
	}
}
